/*
 * Database context holding the hit table. Its constructor stores itself in both the local and the
 * base static slots before running LogClear, so other code can reach the instance statically.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using OnlineLog.Model.DB;

namespace OnlineLog.Model
{
    public class UserDb : CsApp.Model.UserDb
    {
        public static UserDb userDb;
        public UserDb(string FileSqlite, string ConnectionStringFK):
                base(FileSqlite, ConnectionStringFK)
        {
            userDb = this;
            CsApp.Model.UserDb.userDb_base = userDb;

            LogClear();
        }

        // Таблицы
        public DbSet<THit> Hits { get; set; }
    }
}
