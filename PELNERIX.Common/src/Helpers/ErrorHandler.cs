using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using System.IO;
using PELNERIX.Common.Constants;
using static PELNERIX.Common.Constants.Enums;
using PELNERIX.Common.Helpers;

namespace PELNERIX.Common.Helpers
{
    /// <summary>
    /// Public class responsible for handling errors that occur in the application based on a 
    /// given error level.
    /// </summary>
    public class ErrorHandler
    {
        #region Constants

        #endregion

        #region Attributes

        private static WorkItem _rootWorkItem;
        private static bool _waiting = false;
        #endregion

        #region Properties

        [Dependency]
        public static WorkItem RootWorkItem
        {
            get { return _rootWorkItem; }
            set { _rootWorkItem = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Processes the error located in the given exception based on the given error level.
        /// </summary>
        /// <param name="ex">Exception that holds an error.</param>
        /// <param name="errorLevel">How will this error be handled?</param>
        public static void OnError(Exception ex, ErrorLevel errorLevel)
        {
            // Write the exception messages to the log file.
            if (errorLevel >= ErrorLevel.Log)
            {
                if (Settings.Default.LogErrorsToFile)
                    LogException(ex);
            }


            // Collect the messages of all nested exceptions and show them.
            if (errorLevel > ErrorLevel.Log &&
                _waiting == false)
            {
                _waiting = true;
                
                try
                {
                    string errors = "An application error has occured. Please examine the error(s) listed below:\n\n";
                    while (ex != null)
                    {
                        errors += ex.Message + "\n";
                        ex = ex.InnerException;
                    }
                    MessageBox.Show(errors, "PELNERIX", MessageBoxButtons.OK, errorLevel == ErrorLevel.Fatal ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
                }
                catch (Exception)
                {

                }

                _waiting = false;
            }
        }

        private static void LogException(Exception ex)
        {
            Exception ex1 = null;
            string timeStamp = Transform.DateToString(DateTime.Now);
            
            try
            {
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\Errors.log", true))
                {
                    ex1 = ex;
                    sw.WriteLine(timeStamp + " - Error:");

                    while (ex1 != null)
                    {
                        sw.WriteLine(ex1.Message);
                        if (!string.IsNullOrEmpty(ex1.StackTrace))
                            sw.WriteLine(ex1.StackTrace);
                        ex1 = ex1.InnerException;
                    }
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }

        }

        #endregion

    }
}
