using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Registers the SQLite provider for the contexts of this assembly; EF finds it because it
    /// is the one DbConfiguration here. The tables come from EversenseHarmony.sql, so no
    /// initializer creates or checks the database.
    /// </summary>
    public class EversenseHarmonyConfiguration : DbConfiguration
    {
        public EversenseHarmonyConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            // The netstandard SQLiteConnection does not expose its factory, so EF is told it here.
            SetProviderFactoryResolver(new FactoryResolver());
            SetDatabaseInitializer<EversenseHarmony>(null);
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
