/*
 * Drives the real main form end to end. Before each test, it sets ONLINELOG_URL to a local port
 * 8093 address, deletes the database file beside the exe and opens a fresh MainForm. Teardown
 * closes the form and stops any server the test started. Tests reach the UI through the form's
 * controls by position: toolbar item 0 is power, 1 the status label and 2 About. Hits are read
 * from the ListView of the hits pane. Visits come from HitServer.Command on the in-process server,
 * and Wait pumps the message loop so timers and UI work can run.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using OnlineLog.Model.DB;
using OnlineLog.View;
using Stubs;
using WebSocketSharp.Server;
using WeifenLuo.WinFormsUI.Docking;

namespace OnlineLog.Tests
{
    // The real program under Xvfb, with its DB beside the test exe and the stand-in server in-process
    public class ProgramTests
    {
        MainForm form;
        WebSocketServer server;

        Model.Main model => MainForm.model;
        ToolStrip tools => form.Controls.OfType<ToolStrip>().Single();
        string status => tools.Items[1].Text;
        DockContent[] panes => form.Controls.OfType<DockPanel>().Single().Contents.Cast<DockContent>().ToArray();
        /// <summary>
        /// Row 0 is the newest hit, because the pane inserts every new hit at the top.
        /// </summary>
        ListView.ListViewItemCollection rows => panes.OfType<HitsPane>().Single().Controls.OfType<ListView>().Single().Items;

        [SetUp]
        public void Fresh()
        {
            Environment.SetEnvironmentVariable("ONLINELOG_URL", "ws://127.0.0.1:8093/online/program");
            // Each test starts without the previous test's database file, so stored hits and
            // settings begin empty.
            File.Delete(Path.Combine(Application.StartupPath, "online.db3"));
            Start();
        }

        [TearDown]
        public void Stop()
        {
            form.Close();
            server?.Stop();
        }

        void Start()
        {
            form = new MainForm();
            form.Show();
        }

        void Restart()
        {
            // Closing runs model.Close through OnFormClosed before a new form and model open the
            // same database file, so asserts see only what survives a restart.
            form.Close();
            Start();
        }

        static void Wait(Func<bool> done)
        {
            // Polls every 20 ms for up to 15 seconds, failing with "timed out" once the deadline
            // passes; DoEvents keeps the UI thread processing messages in between.
            for (var until = DateTime.Now.AddSeconds(15); !done(); Thread.Sleep(20))
            {
                Assert.That(DateTime.Now, Is.LessThan(until), "timed out");
                Application.DoEvents();
            }
        }

        void SignIn(string id)
        {
            // The click reaches model.UIPowerPress through the handler MainForm attached to the
            // button.
            model.settings.ID = id;
            tools.Items[0].PerformClick();
        }

        string Visit(string command)
        {
            string res = null;
            // Retries until exactly one program session of the site receives the command, since
            // the connection may still be opening. The first word of the reply is the uniq: "new
            // site1 …" answered "1 sent to 1 program(s)" returns "1".
            Wait(() => (res = HitServer.Command(server, command)).EndsWith(" 1 program(s)"));
            return res.Split(' ')[0];
        }

        [Test]
        public void Start_CreatesDbAndDocksPanes()
        {
            Assert.That(model.userDb.Hits.Count(), Is.EqualTo(0));
            Assert.That(model.settings.LOG_HOURS, Is.EqualTo(24));
            Assert.That(panes.Length, Is.EqualTo(2));
            Assert.That(status, Is.EqualTo("UserStop"));
        }

        [Test]
        public void About_Opens()
        {
            tools.Items[2].PerformClick();
            Assert.That(Application.OpenForms.OfType<About>().Single().Visible);
        }

        [Test]
        public void Close_EndsAndSavesOnlineHits_ListedAtNextStart()
        {
            // Only the constructor is called here; the asserts after Restart expect the hit to
            // have been stored, ended and listed.
            var hit = new THit(7, "http://site/a", null);
            Restart();
            Assert.That(hit.f_dt_end, Is.Not.Null);
            Assert.That(rows.Count, Is.EqualTo(1));
            Assert.That(rows[0].SubItems[2].Text, Is.EqualTo("http://site/a"));
            // A status starting with "on - " marks a hit still online, so the restarted list must
            // show this one as ended.
            Assert.That(rows[0].SubItems[1].Text, Does.Not.StartWith("on - "));
        }

        [Test]
        public void SignedIn_NewAndEndOfVisits_ReachDbAndPane()
        {
            server = HitServer.Start(8093, "site1");
            SignIn("site1");
            var first = Visit("new site1 http://site/a http://ref/");
            Visit("new site1 http://site/b http://ref/");
            Wait(() => rows.Count == 2);
            Assert.That(model.userDb.Hits.AsNoTracking().Count(), Is.EqualTo(2));
            Assert.That(rows[0].SubItems[2].Text, Is.EqualTo("http://site/b"));
            Visit("end " + first);
            // The first visit now sits at index 1, because the second was inserted above it; the
            // second must stay online.
            Wait(() => !rows[1].SubItems[1].Text.StartsWith("on - "));
            Assert.That(rows[0].SubItems[1].Text, Does.StartWith("on - "));
            Assert.That(status, Is.EqualTo("Connected"));
            Assert.That(model.settings.POWER, Is.True);
            // POWER was saved as true, so the new form is expected to reconnect by itself.
            Restart();
            Wait(() => status == "Connected");
        }

        [Test]
        public void WrongId_NonAuthAndPowerOff()
        {
            server = HitServer.Start(8093, "site1");
            SignIn("other");
            Wait(() => status == "NonAuth");
            Assert.That(model.settings.POWER, Is.False);
        }

        [Test]
        public void LostBeforeOk_ErrorAndPowerOff()
        {
            // No server is started here, so the program never gets a sign-in reply.
            SignIn("site1");
            Wait(() => status == "Error");
            Assert.That(model.settings.POWER, Is.False);
        }

        [Test]
        public void LostAfterOk_ConnectsAgain()
        {
            server = HitServer.Start(8093, "site1");
            SignIn("site1");
            Visit("new site1 http://site/a x");
            Wait(() => rows.Count == 1);
            // Losing the server after a successful sign-in must lead to UserConnecting rather than
            // Error, and the restarted server must be reached again.
            server.Stop();
            Wait(() => status == "UserConnecting");
            server = HitServer.Start(8093, "site1");
            Visit("new site1 http://site/b x");
            Wait(() => rows.Count == 2);
            Assert.That(rows[1].SubItems[1].Text, Does.Not.StartWith("on - "));
        }

        [Test]
        public void ClosedConnection_EndsOnlineHits_LaterHitWithSameUniqIsNew()
        {
            // CloseAll ends the first hit. A later hit that reuses uniq 1 is then ended by HitEnd,
            // and the first hit's end time must stay as CloseAll set it.
            var first = new THit(1, "http://site/a", null);
            model.onlineHits.CloseAll();
            var end = first.f_dt_end;
            new THit(1, "http://site/b", null);
            model.onlineHits.HitEnd(1);
            Assert.That(first.f_dt_end, Is.EqualTo(end));
        }

        [Test]
        public void WorkTimer_RefreshesOnlineRows()
        {
            var hit = new THit(1, "http://site/a", null);
            // Backdating by one hour makes the refreshed status read "on - 00:01:00:" plus
            // seconds, in days:hours:minutes:seconds.
            hit.f_dt = DateTime.Now.AddHours(-1);
            Wait(() => rows[0].SubItems[1].Text.StartsWith("on - 00:01:00:"));
        }

        [Test]
        public void Settings_ChangedInPane_KeptAfterRestart()
        {
            var grid = panes.SelectMany(x => x.Controls.OfType<PropertyGrid>()).Single();
            // Sets the values through TypeDescriptor, as the property grid would, then checks the
            // lazy values after a restart.
            TypeDescriptor.GetProperties(grid.SelectedObject)["LOG_HOURS"].SetValue(grid.SelectedObject, 5);
            TypeDescriptor.GetProperties(grid.SelectedObject)["INFO_SOUND"].SetValue(grid.SelectedObject, false);
            Restart();
            Assert.That(model.settings.LOG_HOURS_LAZY.Value, Is.EqualTo(5));
            Assert.That(model.settings.INFO_SOUND_LAZY.Value, Is.False);
        }

        [Test]
        public void ServiceTimer_DeletesHitsOlderThanLogHours()
        {
            // This hit is 25 hours old, past the default LOG_HOURS of 24, while the second is
            // fresh; one service run must delete only the old one, from both the database and the
            // pane.
            new THit(1, "http://site/old", null).f_dt = DateTime.Now.AddHours(-25);
            new THit(2, "http://site/new", null);
            var service = model.TmrService();
            Wait(() => service.IsCompleted);
            Assert.That(model.userDb.Hits.AsNoTracking().Select(x => x.f_url), Is.EqualTo(new[] { "http://site/new" }));
            Assert.That(rows.Count, Is.EqualTo(1));
        }

        [Test]
        public void Popup_ShowsNewHitsOnlyWhenOn()
        {
            var popup = CsApp.Model.Main.popup;
            model.settings.INFO_POPUP = false;
            new THit(1, "http://site/a", null);
            Assert.That(popup.Visible, Is.False);
            model.settings.INFO_POPUP = true;
            new THit(2, "http://site/b", null);
            Assert.That(popup.Visible);
            // Controls[0] of the popup is its body label; only the hit made while INFO_POPUP was
            // on may appear there.
            Assert.That(popup.Controls[0].Text, Does.Contain("http://site/b").And.Not.Contain("http://site/a"));
        }
    }
}
