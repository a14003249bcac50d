// Stand-in for SQL Server (SQLite through Mono.Data.Sqlite): EF's provider for System.Data.SqlClient, writing SQL Server's T-SQL into SQLite commands.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace SelreRen.Stubs.SqlServerStandIn
{
    /// <summary>Selected by configuration only: &lt;entityFramework codeConfigurationType="SelreRen.Stubs.SqlServerStandIn.StandInConfiguration, SqlServerStandIn"&gt;.</summary>
    public class StandInConfiguration : DbConfiguration
    {
        public StandInConfiguration()
        {
            SetProviderFactory("System.Data.SqlClient", SqliteFactory.Instance);
            SetProviderServices("System.Data.SqlClient", new StandInProviderServices());
            AddInterceptor(new StandInInterceptor());
            SqliteFunction.RegisterFunction(typeof(PersianDate));
        }
    }

    /// <summary>SQL Server's manifest and SQL generator; the commands they make are handed over as SqliteCommands.</summary>
    class StandInProviderServices : DbProviderServices
    {
        protected override string GetDbProviderManifestToken(DbConnection connection) => "2008";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) =>
            SqlProviderServices.Instance.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            new Definition((SqlCommand)SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand());

        // The database is a file that SQLite makes on opening; the tables come with the first command (StandInInterceptor).
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) => true;

        class Definition : DbCommandDefinition
        {
            readonly SqlCommand sql;
            public Definition(SqlCommand sql) { this.sql = sql; }

            public override DbCommand CreateCommand()
            {
                var command = new SqliteCommand(sql.CommandText);
                if (sql.CommandType == CommandType.StoredProcedure)
                    command.CommandText = StoredProcedures.Statement(sql.CommandText);
                // Names stay as they are (EF finds them by name to set their values); the interceptor puts the @ before them.
                foreach (SqlParameter p in sql.Parameters)
                    command.Parameters.Add(new SqliteParameter(p.ParameterName, DbTypeFor(p.DbType)) { Value = p.Value, Direction = p.Direction });
                return command;
            }

            // Mono.Data.Sqlite binds DateTime only under these DbTypes (DateTime2 would go through ToString()).
            static DbType DbTypeFor(DbType type) =>
                type == DbType.DateTime2 || type == DbType.Date ? DbType.DateTime : type == DbType.Time || type == DbType.DateTimeOffset ? DbType.String : type;
        }
    }
}
