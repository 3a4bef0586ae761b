/*
 * Gives database entities shortcuts to the single static Main instance, its event hub and its
 * database.
 */
using OnlineLog.Model;
using OnlineLog.Types;

namespace OnlineLog.Model.DB
{
    public class BaseID : CsApp.Model.DB.BaseID
    {
        protected IEvents events { get => model.events; }
        public UserDb userDb { get => model.userDb; }
        public Main model { get => Main.main; }
    }
}
