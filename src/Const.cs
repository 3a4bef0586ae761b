/*
 * Supplies the WebSocket address and fixed paths in the startup folder for the SQLite database and
 * the alert sound. The ONLINELOG_URL environment variable overrides the built-in address.
 */
using System;
using System.Windows.Forms;

namespace OnlineLog
{
    public class Const
    {
        public static string DBDir { get => Application.StartupPath; }
        public static string Url { get => Environment.GetEnvironmentVariable("ONLINELOG_URL") ?? "ws://ws.weblog.example:8082/online/program"; }

        public static string FileSqlite { get => DBDir + @"\online.db3"; }
        public static string FileSound { get => DBDir + @"\sound.wav"; }
        
        public static string ApplicationDir { get => Application.StartupPath; }
    }
}
