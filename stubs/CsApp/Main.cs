// Stand-in for CsApp.Model.Main of CsApp, the maker's application framework (not to be had): opens the DB,
// loads the settings and runs the work timers on the UI thread.
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CsApp.Model
{
    public abstract class Main
    {
        public static Csgl.Popup.PopupWindow popup;
        public UserDb userDb_base;
        public Settings settings_base;
        readonly Timer tmrWork = new Timer { Interval = 1000 };
        readonly Timer tmrService = new Timer { Interval = 60000 };

        public Main(bool start)
        {
            popup = new Csgl.Popup.PopupWindow();
            tmrWork.Tick += (s, e) => TmrWork();
            tmrService.Tick += async (s, e) => await TmrService();
            if (start)
            {
                CreateDB();
                Init();
            }
        }

        // Creates the tables of schema.sql, which ships beside the exe
        public virtual void CreateDB()
        {
            userDb_base.Database.ExecuteSqlCommand(File.ReadAllText(Path.Combine(Application.StartupPath, "schema.sql")));
        }

        public virtual void Init()
        {
            tmrWork.Start();
            tmrService.Start();
        }

        public abstract Task TmrService();
        public abstract void TmrWork();

        public virtual void Close()
        {
            tmrWork.Stop();
            tmrService.Stop();
            userDb_base.SaveChanges();
        }
    }
}
