// Stand-in for CsApp.Model.Settings of CsApp (not to be had): named values kept in the table setting of the DB.
using System.Linq;
using CsApp.Model.DB;

namespace CsApp.Model
{
    public abstract class Settings
    {
        readonly UserDb userDb;

        public Settings(UserDb userDb)
        {
            this.userDb = userDb;
        }

        public abstract void ReLazy();

        protected TSetting getread(string name, string def)
        {
            return userDb.Settings.FirstOrDefault(x => x.f_name == name) ?? new TSetting { f_name = name, f_value = def };
        }

        protected TSetting getsave(string name, string def)
        {
            var setting = getread(name, def);
            if (setting.ID == 0) userDb.Settings.Add(setting);
            return setting;
        }
    }
}
