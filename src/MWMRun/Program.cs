/*
 * Launches myWebMachine.exe from the launcher's own folder with the command-line arguments
 * re-quoted into one string, then waits for it to exit. The exit code decides whether it is
 * started again, with or without elevation, or the launcher stops. Launch errors are shown in
 * message boxes.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Security.Principal; 
using System.Windows.Forms;

namespace MWMRun
{
    static class Program
    {
        //Registry
        public static string DefaultRegistryPath { get => _defaultRegistryPath; set => _defaultRegistryPath = value; }
        private static string _defaultRegistryPath = @"software\myWebMachine";
        /// <summary>
        /// Сброс пути к папке, из которй был запущен MWMRun
        /// </summary>
        public static void ReturnToMainPath()
        {
            //Returning to main path
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }
        /// <summary>
        /// Запуск myWebMachine 
        /// </summary>
        /// <param name="arguments">Параметры для запуска</param>
        public static void Run(string arguments)
        {
            ReturnToMainPath();
            try
            {
                bool reload = true;
                bool adminRun = false;
                while (reload)
                {
                    // Each pass ends the loop unless the exit code below asks for another launch.
                    reload = false;
                    //Getting path to appData
                    string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                    //Checking for admin access
                    adminRun = adminRun ||  File.Exists(appDataPath + @"\MyWebmachine" + @"\admin.acc");
                    // The "runas" verb asks Windows for elevation; if the user cancels the prompt,
                    // Start throws a Win32Exception, caught below.
                    Process proc = Process.Start(
                                new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + "myWebMachine.exe", arguments)
                                {

                                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                                    WindowStyle = ProcessWindowStyle.Normal,
                                    Verb = adminRun? "runas" : null
                                });
                    proc.WaitForExit();
                    // Elevation covers one launch only; the next pass checks the admin.acc file
                    // again.
                    adminRun = false;
                    if (proc.ExitCode == 0) return;
                    // Any exit code other than 0, 23 or 24 leaves reload false, so the loop ends.
                    if (proc.ExitCode == 24) reload = true;
                    if (proc.ExitCode == 23) { reload = true; adminRun = true; }
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(), "Run As", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                foreach (string param in args)
                {
                    // Each argument is wrapped in quotes and followed by a space, e.g. a and b c
                    // become "a" "b c" with a trailing space.
                    sb.Append("\"" + param + "\" ");
                }
                Run(sb.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\n" + e.StackTrace);

            }
        }
    }
}
