// Stand-in for SQL Server (SQLite through Mono.Data.Sqlite): makes the tables of each model that the database lacks and rewrites each command for SQLite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Mono.Data.Sqlite;

namespace SelreRen.Stubs.SqlServerStandIn
{
    class StandInInterceptor : DbCommandInterceptor
    {
        static readonly ConditionalWeakTable<DbConnection, object> checkedConnections = new ConditionalWeakTable<DbConnection, object>();
        static readonly ConditionalWeakTable<DbCommand, object> timeCommands = new ConditionalWeakTable<DbCommand, object>();
        static readonly ConditionalWeakTable<MetadataWorkspace, HashSet<string>> stringColumns = new ConditionalWeakTable<MetadataWorkspace, HashSet<string>>();

        // Tables that the code reads by raw SQL only (views of the real database that the model does not hold).
        const string RawOnlyTables = "CREATE TABLE IF NOT EXISTS \"Getgol\" (\"shmo\" bigint, \"etebar\" decimal(18,4));";

        // Views of the real database that the model holds as tables; made before the tables, so no table takes their names.
        // GetVisitorLocation: the devices' fixes, each with the Persian date of its local day (PersianDate below).
        const string Views = "CREATE VIEW IF NOT EXISTS \"GetVisitorLocation\" AS SELECT \"DeviceID\", \"DateAndTime\", \"Longitude\", \"Latitude\", "
            + "persian_date(\"DateAndTime\") AS \"PersianTime\" FROM \"DeviceLocation\";\n";

        // Columns that raw SQL writes beside the model's in a table the model holds (the Touch API's price-history import,
        // from another database of the same table name); there the model's columns stay nullable, as that SQL leaves them out.
        static readonly Dictionary<string, string> RawColumns = new Dictionary<string, string>
        {
            ["ForoshPriceHistory"] = "\"Time\" nvarchar, \"MotID\" int, \"pmon\" nvarchar, \"Price1\" smallint, \"Price2\" smallint, \"DPrice\" nvarchar, "
                + "\"MUser\" nvarchar, \"Cur\" decimal(18,4), \"Fer\" nvarchar, \"PriceType\" nvarchar",
        };

        public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> context) => Prepare(command, context);
        public override void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> context) => Prepare(command, context);
        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> context) => Prepare(command, context);

        public override void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> context)
        {
            if (context.Result != null && !(context.Result is StandInReader))
                context.Result = new StandInReader(context.Result, timeCommands.TryGetValue(command, out _));
        }

        static void Prepare(DbCommand command, DbCommandInterceptionContext context)
        {
            var workspace = context.ObjectContexts.Select(c => c.MetadataWorkspace).FirstOrDefault();
            if (command.Connection != null && workspace != null && !checkedConnections.TryGetValue(command.Connection, out _))
            {
                CreateTables(command, workspace);
                checkedConnections.Add(command.Connection, null);
            }
            foreach (DbParameter p in command.Parameters)
                if (!p.ParameterName.StartsWith("@")) p.ParameterName = "@" + p.ParameterName;
            var columns = workspace == null ? null : stringColumns.GetValue(workspace, StringColumns);
            command.CommandText = TSql.Rewrite(command.CommandText, columns, out bool time);
            timeCommands.Remove(command);
            if (time) timeCommands.Add(command, null);
        }

        /// <summary>The database gets a table for each entity set of the store model (SSDL) that it lacks (each model it meets), with SQL Server's type
        /// names as declared types (so Mono.Data.Sqlite reads them back as int, bit, decimal, datetime...).</summary>
        static void CreateTables(DbCommand command, MetadataWorkspace workspace)
        {
            using (var check = command.Connection.CreateCommand())
            {
                check.Transaction = command.Transaction;
                check.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                var tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (var reader = check.ExecuteReader())
                    while (reader.Read()) tables.Add(reader.GetString(0));
                var ddl = new StringBuilder(Views);
                foreach (var container in workspace.GetItems<EntityContainer>(DataSpace.SSpace))
                    foreach (var set in container.BaseEntitySets.OfType<EntitySet>().Where(s => !tables.Contains(s.Table ?? s.Name)))
                        ddl.Append(CreateTable(set)).Append('\n');
                ddl.Append(RawOnlyTables);
                check.CommandText = ddl.ToString();
                check.ExecuteNonQuery();
            }
        }

        static string CreateTable(EntitySet set)
        {
            var type = set.ElementType;
            var keys = type.KeyMembers.Select(k => k.Name).ToList();
            RawColumns.TryGetValue(set.Table ?? set.Name, out var raw);
            var columns = new List<string>();
            bool identity = false;
            foreach (var p in type.Properties)
            {
                var storeType = p.TypeName.Replace("(max)", "");
                if (keys.Count == 1 && keys[0] == p.Name && p.IsStoreGeneratedIdentity && (storeType == "int" || storeType == "bigint" || storeType == "smallint"))
                {
                    columns.Add("\"" + p.Name + "\" INTEGER PRIMARY KEY AUTOINCREMENT");
                    identity = true;
                    continue;
                }
                if ((storeType == "decimal" || storeType == "numeric") && p.Precision != null) storeType += "(" + p.Precision + "," + p.Scale + ")";
                var column = "\"" + p.Name + "\" " + storeType + (p.Nullable || raw != null ? "" : " NOT NULL");
                if (storeType.Contains("char") || storeType.EndsWith("text")) column += " COLLATE NOCASE";   // SQL Server's default collation ignores case
                columns.Add(column);
            }
            if (raw != null) columns.Add(raw);
            if (!identity && keys.Count > 0) columns.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(k => "\"" + k + "\"")) + ")");
            return "CREATE TABLE IF NOT EXISTS \"" + (set.Table ?? set.Name) + "\" (" + string.Join(", ", columns) + ");";
        }

        // Names of the columns that hold text wherever they appear in the store model.
        static HashSet<string> StringColumns(MetadataWorkspace workspace)
        {
            var properties = workspace.GetItems<EntityType>(DataSpace.SSpace).SelectMany(t => t.Properties).ToList();
            bool IsText(EdmProperty p) => p.TypeName.Contains("char") || p.TypeName.EndsWith("text");
            var text = new HashSet<string>(properties.Where(IsText).Select(p => p.Name));
            text.ExceptWith(properties.Where(p => !IsText(p)).Select(p => p.Name));
            return text;
        }
    }

    /// <summary>persian_date(ms): the Persian yyyy/MM/dd local date of a time in milliseconds since 1970, as Util.GetCurrentShamsiDate writes dates.</summary>
    [SqliteFunction(Name = "persian_date", Arguments = 1, FuncType = FunctionType.Scalar)]
    class PersianDate : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Convert.ToInt64(args[0])).ToLocalTime();
            var pc = new System.Globalization.PersianCalendar();
            return pc.GetYear(time) + "/" + pc.GetMonth(time).ToString("00") + "/" + pc.GetDayOfMonth(time).ToString("00");
        }
    }
}
