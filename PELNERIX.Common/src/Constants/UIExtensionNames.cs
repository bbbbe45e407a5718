/*
 * String names of the shell's menu, tool and status strips and of its top menu items, kept as
 * constants so every place that refers to these UI elements by name uses identical text.
 */
namespace PELNERIX.Common.Constants
{
    public class UIExtensionNames
    {
        public const string ShellMenuStrip  = "ShellMenuStrip";
        public const string ShellToolStrip  = "ShellToolStrip";
        public const string ShellStatusStrip = "ShellStatus";
        public const string fileToolStripMenuItem   = "fileToolStripMenuItem";
        public const string actionToolStripMenuItem = "actionToolStripMenuItem";
        public const string helpToolStripMenuItem   = "helpToolStripMenuItem";
        public const string viewToolStripMenuItem   = "viewToolStripMenuItem";
    }
}
