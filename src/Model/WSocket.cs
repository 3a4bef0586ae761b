/*
 * Maintains the WebSocket link that delivers hit notifications, and tracks its state. Messages are
 * fields joined by <!!>. Callbacks split the data on the socket thread, then run the handlers
 * through InvokeIfRequired with Main.control. There, hit messages create or end hits and program
 * messages record authorization. Setting status also saves the power flag, and a close after a
 * successful handshake schedules a reconnect one second later.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OnlineLog.Types;
using OnlineLog.Model.DB;
using WebSocketSharp;
using WebSocketSharp.Net;
using System.Windows.Forms;
using Csgl.Ext;

namespace OnlineLog.Model
{
    public class WSocket
    {
        WebSocket ws;
        IEvents events;
        public ConnectStatus status
        {
            get => _status;
            // Each status change can write POWER: NonAuth, Error and UserStop save false, so the
            // next startup does not connect, while Connected and UserConnecting save true. Any
            // other status leaves POWER unchanged.
            set {
                _status = value;
                switch (_status) 
                {
                    case ConnectStatus.UserStop:
                    case ConnectStatus.Error:                
                    case ConnectStatus.NonAuth:
                        Main.main.settings.POWER = false;
                        break;
                    case ConnectStatus.UserConnecting:              
                    case ConnectStatus.Connected:
                        Main.main.settings.POWER = true;
                        break;
                }
            }
        }
        public ConnectStatus _status = ConnectStatus.UserStop;
        /// <summary>
        /// Becomes true only when the server answers program ok, and it decides whether a later
        /// close reconnects or reports Error.
        /// </summary>
        bool was_connected = false;

        public WSocket(IEvents events)
        {
            this.events = events;

            ws = new WebSocket(Const.Url);
            ws.Log.Level = LogLevel.Fatal;

            // Handlers are attached once here, Close detaches them, and Start and Stop reuse the
            // same socket object.
            ws.OnMessage += ws_OnMessage;
            ws.OnClose += ws_OnClose;
            ws.OnError += ws_OnError;
            ws.OnOpen += ws_OnOpen;
        }

        public void Close()
        {
            ws.OnMessage -= ws_OnMessage;
            ws.OnClose -= ws_OnClose;
            ws.OnError -= ws_OnError;
            ws.OnOpen -= ws_OnOpen;
        }

        // Мы открываем
        public void Start()
        {
            // Status is set before ConnectAsync, so if the attempt closes, the close handler sees
            // UserConnecting and goes to Reconnect.
            status = ConnectStatus.UserConnecting;
            events.IStatus(status);

            ws.ConnectAsync();
        }

        // Мы закрываем
        public void Stop()
        {
            // Clearing was_connected and setting UserStop first means the close that follows ends
            // the open hits without reconnecting.
            was_connected = false;
            status = ConnectStatus.UserStop;
            events.IStatus(status);

            ws.CloseAsync();
        }

        void safe_OnOpen()
        {
            // After the status goes to Connected, the greeting program<!!>ID is sent, and the
            // server's answer comes back as a program message.
            status = ConnectStatus.Connected;
            events.IStatus(status);

            // Отправлям приоветствие
            SendCmd("program", Main.main.settings.ID_LAZY.Value);
        }

        // Было открытие, но еще подключения нет!!
        void ws_OnOpen(object sender, EventArgs e)
        {
            Csgl.Ext.Classes.ExtControl.InvokeIfRequired(Main.control, 
                        delegate {safe_OnOpen();});
        }


        async void Reconnect()
        {

            // A link that never got program ok, such as a refused first connect, ends in Error,
            // which saves power off; an authorized link retries instead.
            if (was_connected)
            {
                Main.main.settings.POWER = true;

                status = ConnectStatus.UserConnecting;
                events.IStatus(status);

                // Waits one second before retrying. If that attempt closes again, the status is
                // still UserConnecting and the cycle repeats while was_connected stays true.
                await Task.Delay(1000);
                ws.ConnectAsync();
            }
            else
            {
                status = ConnectStatus.Error;
                events.IStatus(status);
            }
        }

        void ws_OnError(object sender, ErrorEventArgs e)
        {
        }


        void safe_OnClose()
        {
            // Every close ends all open hits first, whatever the reason.
            Main.main.onlineHits.CloseAll();

            // UserStop, NonAuth and Error closes stop here, and only Connected or UserConnecting
            // leads to Reconnect.
            if(status == ConnectStatus.UserStop)
            {
            } 
            else if (status == ConnectStatus.Connected || status == ConnectStatus.UserConnecting) 
            {
                Reconnect();
            }
        }


        void ws_OnClose(object sender, CloseEventArgs e)
        {
            Csgl.Ext.Classes.ExtControl.InvokeIfRequired(Main.control, 
                        delegate {safe_OnClose();});
        }


        void wss_OnMessageHit(string[] p)
        {
            // Field 2 is parsed before the kind is checked, so every hit message needs at least
            // three fields and a numeric uniq; otherwise an exception is thrown.
            var uniq = long.Parse(p[2]);

            // new
            if (p[1]=="new" && p.Length==5)
            {
                // For example, hit<!!>new<!!>42<!!>/a<!!>/b gives five fields and starts hit 42 at
                // /a from /b. The constructor registers the hit itself, so the new object is not
                // kept here.
                new THit(uniq, p[3], p[4]);
            }

            // end
            if (p[1]=="end" && p.Length == 3)
            {
                Main.main.onlineHits.HitEnd(uniq);
            }
        }

        void wss_OnMessageProgram(string[] p)
        {
            // auth 
            if (p[1] == "ok")
            {
                was_connected = true;
            }

            // program
            if (p[1] == "fail")
            {
                // NonAuth is set before closing, so the close handler does not reconnect and power
                // is saved off.
                status = ConnectStatus.NonAuth;
                events.IStatus(status);
                ws.CloseAsync();
            }
        }

        void safe_OnMessage(string[] p)
        {
            string type = p[0];

            switch (type)
            {
                case "hit":
                    wss_OnMessageHit(p);
                    break;
                case "program":
                    wss_OnMessageProgram(p);
                    break;
            }
        }

        public static string DLM1 = "<!!>";
        public static string[] PDLM1 = new string[] { DLM1 };

        void ws_OnMessage(object sender, MessageEventArgs e)
        {
            // StringSplitOptions.None keeps empty fields, so field positions stay fixed even when
            // a value is empty.
            var p = e.Data.Split(PDLM1, StringSplitOptions.None);

            Csgl.Ext.Classes.ExtControl.InvokeIfRequired(Main.control, 
                        delegate {safe_OnMessage(p);});
        }

        public void SendCmd(params string[] arr)
        {
            // For example, SendCmd("program", "abc") sends program<!!>abc.
            var line = String.Join(DLM1, arr);
            ws.SendAsync(line, null);
        }
    }
}
