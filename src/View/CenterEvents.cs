/*
 * Sends each model notification to every registered listener, starting with the main form, so the
 * model holds one IEvents and still reaches all views. Each method loops over the inherited list
 * and passes on the same arguments. A list entry that does not implement IEvents makes the foreach
 * cast throw.
 */
using System.Collections.Generic;
using OnlineLog.Types;
using CsApp.Types;
using OnlineLog.Model;
using OnlineLog.Model.DB;

namespace OnlineLog.View
{
    public class CenterEvents : CsApp.View.CenterEvents, IEvents
    {
        public CenterEvents(MainForm form)
        {
            Add(form);
        }
        
        public void ICmdHitNew(THit hit)
        {
            foreach(IEvents a in list)
            {
                a.ICmdHitNew(hit);
            }
        }
        public void ICmdHitUpdate(THit hit)
        {
            foreach (IEvents a in list)
            {
                a.ICmdHitUpdate(hit);
            }
        }
        public void IStatus(ConnectStatus status)
        {
            foreach (IEvents a in list)
            {
                a.IStatus(status);
            }
        }
        public void IRemoveHits(System.Collections.Generic.List<THit> hits)
        {
            foreach (IEvents a in list)
            {
                a.IRemoveHits(hits);
            }
        }

    }
}
