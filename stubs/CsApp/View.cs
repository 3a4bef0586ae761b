// Stand-in for CsApp.View of CsApp, the maker's application framework (not to be had).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CsApp.Types
{
}

namespace CsApp.View
{
    // Shows the splash form until the program's message loop runs
    public static class SplashScreen
    {
        public static void Start(Type type)
        {
            var form = (Form)Activator.CreateInstance(type);
            form.Show();
            form.Update();
            EventHandler close = null;
            close = (s, e) =>
            {
                Application.Idle -= close;
                form.Close();
            };
            Application.Idle += close;
        }
    }

    // The receivers of the program's events
    public class CenterEvents
    {
        protected readonly List<object> list = new List<object>();

        public void Add(object receiver)
        {
            list.Add(receiver);
        }
    }

    public class DockBase : WeifenLuo.WinFormsUI.Docking.DockContent
    {
    }
}
