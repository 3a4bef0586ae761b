// Stand-in for CsApp.Model.UserDb of CsApp (not to be had): an EF6 DbContext on the SQLite file.
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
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

        // The entities' base classes, and what only they refer to, stay out of the model
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            foreach (var set in GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                for (var type = set.PropertyType.GetGenericArguments()[0].BaseType; type != typeof(object); type = type.BaseType)
                {
                    modelBuilder.Ignore(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .Select(p => p.PropertyType).Where(t => t.IsClass && t != typeof(string)).Concat(new[] { type }));
                }
            }
        }
    }
}
