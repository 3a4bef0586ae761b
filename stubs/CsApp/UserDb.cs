// Stand-in for CsApp.Model.UserDb of CsApp (not to be had): an EF6 DbContext on the SQLite file.
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using CsApp.Model.DB;

namespace CsApp.Model
{
    public class UserDb : DbContext
    {
        public static UserDb userDb_base;

        public DbSet<TSetting> Settings { get; set; }

        public UserDb(string FileSqlite, string ConnectionStringFK) : base(new SQLiteConnection("Data Source=" +
            FileSqlite.Replace('\\', Path.DirectorySeparatorChar) + ";Foreign Keys=" + ConnectionStringFK), true)
        {
        }

        public void LogClear()
        {
            Database.Log = null;
        }
    }
}
