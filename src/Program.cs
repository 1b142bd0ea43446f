/*
 * Starts the Windows Forms app, keeping the main form in a static field so other forms can reach
 * it, for example to load a workspace.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace _680xAssembler
{
    static class Program
    {
        public static string programKeyName = @"SOFTWARE\TorteNix\680xAssembler";
        public static Microsoft.Win32.RegistryKey programKey;
        public static frmMain _mainForm;


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Assigned before Run so dialogs opened later find it set.
            _mainForm = new frmMain();
            Application.Run(_mainForm);
        }
    }
}
