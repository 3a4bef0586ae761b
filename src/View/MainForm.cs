/*
 * Builds the main window: a toolbar with the power button, a status label and an About entry,
 * above a dock panel. The constructor publishes the form, the event hub and the model through
 * static fields, then sets the UserStop status. The panes are created only in OnLoad. The hits
 * pane joins the hub there, before the model's power is initialised. Closing the form closes the
 * model. Of the IEvents calls, only IStatus does anything on this form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OnlineLog.Model.DB;
using OnlineLog.Types;
using WeifenLuo.WinFormsUI.Docking;

namespace OnlineLog.View
{
    public class MainForm : Form, IEvents
    {
        public static MainForm mainform;
        public static CenterEvents events;
        public static Model.Main model;

        readonly DockPanel dockPanel = new DockPanel { Dock = DockStyle.Fill, Theme = new MonoTheme(), DockLeftPortion = 0.7 };
        readonly ToolStripButton power = new ToolStripButton("Питание");
        readonly ToolStripLabel status = new ToolStripLabel();
        readonly PropertyGrid settingsGrid = new PropertyGrid { Dock = DockStyle.Fill };

        public MainForm()
        {
            mainform = this;
            Text = "OnlineLog";
            ClientSize = new Size(1000, 600);
            var tools = new ToolStrip();
            tools.Items.AddRange(new ToolStripItem[] { power, status });
            tools.Items.Add("О программе", null, (s, e) => new About().Show(this));
            power.Click += (s, e) => model.UIPowerPress();
            Controls.Add(dockPanel);
            Controls.Add(tools);

            // The hub is created first so that the model receives it when it is constructed.
            events = new CenterEvents(this);
            model = new Model.Main(events, this);
            model.CreatePlayer(Const.FileSound);
            IStatus(ConnectStatus.UserStop);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var hits = new HitsPane();
            events.Add(hits);
            hits.Show(dockPanel, DockState.DockLeft);
            var settings = new DockContentBase { Text = "Настройки" };
            settingsGrid.SelectedObject = model.settings;
            settings.Controls.Add(settingsGrid);
            settings.Show(dockPanel, DockState.DockRight);
            model.UIPowerInit();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            model.Close();
            base.OnFormClosed(e);
        }

        public void ICmdHitNew(THit hit) { }
        public void ICmdHitUpdate(THit hit) { }
        public void IRemoveHits(List<THit> hits) { }

        public void IStatus(ConnectStatus status)
        {
            this.status.Text = status.ToString();
            // The button shows as pressed only while connecting or connected; UserStop, Error and
            // NonAuth leave it released.
            power.Checked = status == ConnectStatus.UserConnecting || status == ConnectStatus.Connected;
            settingsGrid.Refresh();
        }
    }
}
