// Part of the stand-in for CsApp.Model.UserDb: EF6 over System.Data.SQLite on this machine.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

// Picked up automatically: the only DbConfiguration subclass in the context's assembly.
public class SqliteConfig : DbConfiguration
{
    public SqliteConfig()
    {
        SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
        SetProviderServices("System.Data.SQLite", new SqliteServices());
        AddInterceptor(new LastRowsAffectedFix());
    }
}

// System.Data.SQLite.EF6 1.0.x emits last_rows_affected(), a function that only SQLite.Interop.dll defines.
class LastRowsAffectedFix : DbCommandInterceptor
{
    /// <summary>
    /// Only commands run through ExecuteReader are rewritten. The non-query and scalar hooks keep
    /// the base class's empty behaviour, so such commands pass through unchanged.
    /// </summary>
    public override void ReaderExecuting(DbCommand c, DbCommandInterceptionContext<DbDataReader> i)
        => c.CommandText = c.CommandText.Replace("last_rows_affected()", "changes()");
}

// System.Data.SQLite.EF6 1.0.115.5 calls SQLiteConnection.ParseConnectionString(string,bool,bool),
// which System.Data.SQLite 2.0 changed to (string,bool,bool,bool): build its manifest by reflection.
class SqliteServices : DbProviderServices
{
    const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    static readonly DbProviderServices Inner =
        (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
    protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest m, DbCommandTree t)
        => Inner.CreateCommandDefinition(m, t);
    protected override string GetDbProviderManifestToken(DbConnection c) => Inner.GetProviderManifestToken(c);
    protected override DbProviderManifest GetDbProviderManifest(string token)
    {
        var t = Inner.GetType().Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
        var m = FormatterServices.GetUninitializedObject(t);
        typeof(DbXmlEnabledProviderManifest).GetConstructor(NP, null, new[] { typeof(XmlReader) }, null)
            .Invoke(m, new[] { t.GetMethod("GetProviderManifest", NP).Invoke(null, null) });
        var opts = typeof(SQLiteConnection).GetMethod("ParseConnectionString", NP, null,
                new[] { typeof(string), typeof(bool), typeof(bool), typeof(bool) }, null)
            .Invoke(null, new object[] { t.GetMethod("GetProviderManifestToken", NP).Invoke(null, new object[] { token }), false, true, false });
        t.GetMethod("SetFromOptions", NP).Invoke(m, new[] { opts });
        return (DbProviderManifest)m;
    }
}
