// Stand-in for a DockPanelSuite theme package (none is served here).
using System;
using WeifenLuo.WinFormsUI.Docking;

// Borrows the factories of DockPanelSuite's internal DefaultTheme (DockContent.Show rejects exactly typeof(DefaultTheme)),
// and hides the full-size auto-hide strip, which Mono does not clip to its Region, so it would cover DockLeft/DockBottom panes.
class MonoTheme : ThemeBase, DockPanelExtender.IAutoHideStripFactory
{
    readonly DockPanelExtender.IAutoHideStripFactory strips;
    public MonoTheme()
    {
        var def = (ThemeBase)Activator.CreateInstance(typeof(DockPanel).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
        foreach (var p in typeof(DockPanelExtender).GetProperties())
            if (p.CanWrite) p.SetValue(Extender, p.GetValue(def.Extender, null), null);
        strips = Extender.AutoHideStripFactory;
        Extender.AutoHideStripFactory = this;
    }
    public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { var s = strips.CreateAutoHideStrip(panel); s.Visible = false; return s; }
}
