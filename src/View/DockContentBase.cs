/*
 * Base class for dockable panels that receive model notifications. It implements every IEvents
 * method as an empty virtual, so a panel overrides only the events it handles. Its protected
 * properties fetch the main form, event hub, model and database from MainForm's static fields on
 * each access.
 */
using CsApp.Types;
using OnlineLog.Model;
using OnlineLog.Model.DB;
using OnlineLog.Types;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace OnlineLog.View
{
    public class DockContentBase : CsApp.View.DockBase, IEvents
    {
        // Собственные обращения к программе
        protected MainForm main { get => MainForm.mainform; }
        protected CenterEvents events { get => MainForm.events; }
        protected Model.Main model { get => MainForm.model; }
        protected UserDb userDb { get => MainForm.model.userDb; }

        private System.ComponentModel.IContainer components = null;

        public DockContentBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These empty defaults let CenterEvents pass every event to panels that ignore some of
        /// them.
        /// </summary>
        public virtual void ICmdHitNew(THit hit) { }
        public virtual void ICmdHitUpdate(THit hit) { }
        public virtual void IStatus(ConnectStatus status) { }
        public virtual void IRemoveHits(List<THit> hits) { }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout lets panels float or dock to any side, but they are not listed for the
        /// document area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DockContentBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.Name = "DockContentBase";
            this.ResumeLayout(false);

        }
    }
}
