// Stand-in for Csgl.Ext of Csgl, the maker's helper library (not to be had).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Csgl.Ext
{
    public static class ExtDateTime
    {
        public static string To_HHMMSS(DateTime dt) => dt.ToString("HH:mm:ss");
        public static string To_YYYYMMDD_HHMMSS(DateTime dt) => dt.ToString("yyyy-MM-dd HH:mm:ss");
        public static string To_DDHHMMSS(TimeSpan ts) => ts.ToString(@"dd\:hh\:mm\:ss");
    }

    public static class ExtObject
    {
        // Runs the action when the object is there
        public static void If<T>(this T obj, Action action) where T : class
        {
            if (obj != null) action();
        }
    }
}

namespace Csgl.Ext.Attr
{
}

namespace Csgl.Ext.Classes
{
    public static class ExtControl
    {
        // Runs the action on the control's thread
        public static void InvokeIfRequired(this ISynchronizeInvoke control, MethodInvoker action)
        {
            if (control.InvokeRequired) control.Invoke(action, null);
            else action();
        }
    }
}
