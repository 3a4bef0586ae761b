/*
 * Declares the calls through which receivers learn of new, updated and removed hits, and of
 * connection status changes.
 */
using System.Collections.Generic;
using OnlineLog.Model.DB;

namespace OnlineLog.Types
{
    public interface IEvents
    {
        void ICmdHitNew(THit hit);
        void ICmdHitUpdate(THit hit);
        void IStatus(ConnectStatus status);
        void IRemoveHits(List<THit> hits);
    }
}
