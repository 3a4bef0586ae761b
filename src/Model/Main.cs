/*
 * Central model that owns the database, settings, open-hit cache and WebSocket client, and that
 * other code reaches through the static main field. The constructor wires the events and the
 * socket. CreateDB must run before Init, because Settings is built over userDb. TmrService saves
 * changes and purges expired hits, TmrWork re-sends open hits to the views, and the power methods
 * start or stop the socket.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using OnlineLog.Types;
using OnlineLog.Model.DB;
using Csgl.Ext;
using Csgl.Ext.Classes;
using Csgl.Ext.Attr;
using System.Windows.Forms;

namespace OnlineLog.Model
{
    public class Main : CsApp.Model.Main
    {
        public UserDb userDb;

        public Settings settings;
        public IEvents events;
        public OnlineHits onlineHits = new OnlineHits();

        /// <summary>
        /// The constructor sets this field. Entities, settings lookups and socket handlers all read
        /// the model through it, so a second Main would replace the first.
        /// </summary>
        public static Main main;
        private WSocket wsocket;
        public static ISynchronizeInvoke control;

        public Main(IEvents events, ISynchronizeInvoke _control):base(true)
        {
            control = _control;
            this.events = events;
            main = this;
            wsocket = new WSocket(events);
        }

        public override void Close()
        {
            // Socket handlers are detached first, so a close event during shutdown cannot run
            // CloseAll or a reconnect on a closing model.
            wsocket.Close();
            onlineHits.CloseAll();
            base.Close();
        }

        public override void CreateDB()
        {
            userDb = new UserDb(Const.FileSqlite, "on");
            userDb_base = userDb;
            base.CreateDB();
        }

        public override void Init()
        {
            settings = new Settings(userDb);
            settings_base = settings;

            base.Init();
        }


        public override async Task TmrService()
        {
            await userDb.SaveChangesAsync();

            // Pending inserts are saved first, so the age query against the database includes
            // them.
            var oldHits = userDb.Hits.GetOldHits();

            // Views get the same list before each hit is deleted, and the second save stores the
            // removals.
            events.IRemoveHits(oldHits);
            oldHits.ForEach(hit => hit.Delete());
            await userDb.SaveChangesAsync();
        }

        public override void TmrWork()
        {
            onlineHits.UpdateUIAll();
        }


        // Управление питанием
        public void UIPowerPress()
        {
            // Toggles against the cached power flag: if it reads true the socket stops, otherwise
            // it starts, and WSocket's status setter then rewrites POWER.
            PowerAction(!settings.POWER_LAZY.Value);
        }

        public void UIPowerInit()
        {
            // The socket starts only when the saved power flag is true, so a program last left
            // connected reconnects at startup.
            if (settings.POWER_LAZY.Value) { PowerAction(settings.POWER_LAZY.Value); }
        }

        private void PowerAction(bool action)
        {
            if (action)
            {
                wsocket.Start();
            }
            else
            {
                wsocket.Stop();
            }
        }

        // Создание тревоги
        public void CreateAlarm(string html)
        {
            // Звук
            if(settings.INFO_SOUND)
            {
                player.If(() => player.Play());
            }

            // Popup
            if(settings.INFO_POPUP_LAZY.Value)
            {
                CsApp.Model.Main.popup.HeadString = "Посещение сайта";
                CsApp.Model.Main.popup.AddMsg(new Csgl.Popup.Msg(html));
            }
        }        

        // Создание player
        private System.Media.SoundPlayer player = null;
        /// <summary>
        /// player stays null until one of these overloads gives System.Media.SoundPlayer a WAV
        /// stream or file.
        /// </summary>
        public void CreatePlayer(Stream stream)
        {
            player = new System.Media.SoundPlayer(stream);
        }
        public void CreatePlayer(string file)
        {
            player = new System.Media.SoundPlayer(file);
        }
    }
}
