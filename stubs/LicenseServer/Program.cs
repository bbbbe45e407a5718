// Stands in for the licence server that ConnectivityAndAuthentication.Authenticate queries.
// It always refuses: every request is answered with the body "False".
using System;
using System.Net;
using System.Text;

namespace PELNERIX.LicenseServer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8731";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Licence server stand-in listening on port " + port);
            byte[] body = Encoding.ASCII.GetBytes("False");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine(context.Request.RawUrl);
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
