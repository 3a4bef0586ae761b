/*
 * Starts the Windows Forms app on an STA thread: it sets text rendering and visual styles, shows
 * the splash screen, then runs the main form's message loop.
 */
using System;
using System.Windows.Forms;

namespace OnlineLog
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            CsApp.View.SplashScreen.Start(typeof(OnlineLog.View.SplashScreen));
            Application.Run(new OnlineLog.View.MainForm());
        }
    }
}
