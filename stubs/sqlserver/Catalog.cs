// Stands in for SQL Server: one catalog is one SQLite file <datafolder>/<catalog>.db, with the
// T-SQL scalar functions the project's simple queries call and the sysobjects/sysdatabases/spt_values views.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    sealed class Catalog : IDisposable
    {
        public static string Folder;
        public readonly string Name;
        public readonly SQLiteConnection Conn;

        public static string PathOf(string name)
        {
            if (!Regex.IsMatch(name ?? "", @"^\w+$")) throw new ArgumentException("Cannot open database \"" + name + "\": not a plain catalog name.");
            foreach (string file in Directory.GetFiles(Folder, "*.db"))
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) return file;
            return Path.Combine(Folder, name + ".db");
        }

        public Catalog(string name)
        {
            string file = PathOf(name);
            Name = Path.GetFileNameWithoutExtension(file);
            Conn = new SQLiteConnection("Data Source=" + file + ";Pooling=False;Flags=NoVerifyTypeAffinity");
            Conn.Open();
            Bind("ISNULL", 2, a => a[0] is DBNull ? a[1] : a[0]);
            // GETDATE and NEWID give text, not SQL Server's datetime and uniqueidentifier, so
            // comparisons and sorting go by the text.
            Bind("GETDATE", 0, a => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            Bind("NEWID", 0, a => Guid.NewGuid().ToString().ToUpperInvariant());
            Bind("LEN", 1, a => a[0] is DBNull ? a[0] : Text(a[0]).TrimEnd(' ').Length);
            Bind("LEFT", 2, a => a[0] is DBNull || a[1] is DBNull ? DBNull.Value : (object)Left(Text(a[0]), Convert.ToInt32(a[1])));
            Bind("RIGHT", 2, a => a[0] is DBNull || a[1] is DBNull ? DBNull.Value : (object)Right(Text(a[0]), Convert.ToInt32(a[1])));
            Bind("CHARINDEX", 2, a => a[0] is DBNull || a[1] is DBNull ? DBNull.Value : (object)(Text(a[1]).IndexOf(Text(a[0]), StringComparison.OrdinalIgnoreCase) + 1));
            Bind("YEAR", 1, a => DatePart(a[0], d => d.Year));
            Bind("MONTH", 1, a => DatePart(a[0], d => d.Month));
            Bind("DAY", 1, a => DatePart(a[0], d => d.Day));
            Bind("CONVERT", 2, ConvertTo);
            Bind("CONVERT", 3, ConvertTo);
            Bind("DATEADD", 3, DateAdd);
            Bind("CATALOGS", 0, a => "[" + string.Join(",", Directory.GetFiles(Folder, "*.db").Select(f => "\"" + Path.GetFileNameWithoutExtension(f) + "\"")) + "]");
            Exec("PRAGMA busy_timeout=10000");
            // Only names with xtype 'U' or 'V'; SQL Server's sysobjects also lists procedures,
            // keys and more columns.
            Exec("CREATE TEMP VIEW sysobjects AS SELECT name COLLATE NOCASE AS name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!'");
            Exec("CREATE TEMP VIEW spt_values AS WITH RECURSIVE n(number) AS (SELECT 0 UNION ALL SELECT number + 1 FROM n WHERE number < 2047) SELECT NULL AS name, number, 'P' COLLATE NOCASE AS type FROM n");
            Exec("CREATE TEMP VIEW sysdatabases AS SELECT value COLLATE NOCASE AS name FROM json_each(catalogs())");
        }

        void Bind(string name, int args, Func<object[], object> f)
        {
            Conn.BindFunction(new SQLiteFunctionAttribute(name, args, FunctionType.Scalar), new SQLiteInvokeDelegate((n, a) => f(a)), null);
        }

        static string Text(object v) { return Convert.ToString(v, CultureInfo.InvariantCulture); }
        static string Left(string s, int n) { return s.Substring(0, Math.Max(0, Math.Min(n, s.Length))); }
        static string Right(string s, int n) { return s.Substring(s.Length - Math.Max(0, Math.Min(n, s.Length))); }

        static readonly Dictionary<long, string> Styles = new Dictionary<long, string>
        {
            { 20, "yyyy-MM-dd HH:mm:ss" }, { 120, "yyyy-MM-dd HH:mm:ss" }, { 21, "yyyy-MM-dd HH:mm:ss.fff" }, { 121, "yyyy-MM-dd HH:mm:ss.fff" },
            { 23, "yyyy-MM-dd" }, { 111, "yyyy/MM/dd" }, { 112, "yyyyMMdd" }
        };

        // CONVERT(type, value[, style]), the type as text (Sql.Rewrite quotes it): a character type takes a date
        // in the style's form and cuts it to its length (30 when none), numeric/decimal round to the scale, the int types truncate,
        // float/real/money give a SQLite REAL, so that / keeps the fraction.
        static object ConvertTo(object[] a)
        {
            Match t = Regex.Match(Text(a[0]).ToLowerInvariant(), @"^\[?(\w+)\]?\s*(?:\(\s*(\d+|max)\s*(?:,\s*(\d+)\s*)?\))?$");
            string type = t.Groups[1].Value, format;
            object v = a[1];
            DateTime d;
            int n;
            if (v is DBNull || !t.Success) return v;
            if (type.EndsWith("char"))
            {
                string s = Text(v);
                if (a.Length > 2 && v is string && Styles.TryGetValue(Convert.ToInt64(a[2]), out format) && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    s = d.ToString(format, CultureInfo.InvariantCulture);
                return t.Groups[2].Value == "max" ? s : Left(s, int.TryParse(t.Groups[2].Value, out n) ? n : 30);
            }
            if (type == "numeric" || type == "decimal") return Math.Round(Convert.ToDouble(v, CultureInfo.InvariantCulture), t.Groups[3].Success ? Math.Min(15, int.Parse(t.Groups[3].Value)) : 0);
            if (type.EndsWith("int")) return (long)Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (type == "float" || type == "real" || type.EndsWith("money")) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            // Other types, datetime among them, return the value unchanged, where SQL Server
            // converts it or fails.
            return v;
        }

        // DATEADD(datepart, n, date), the datepart as text (Sql.Rewrite quotes it), answered in GETDATE's form.
        static object DateAdd(object[] a)
        {
            DateTime d;
            if (a[1] is DBNull || !DateTime.TryParse(Text(a[2]), CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return DBNull.Value;
            int n = Convert.ToInt32(a[1], CultureInfo.InvariantCulture);
            switch (Text(a[0]).ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": d = d.AddYears(n); break;
                case "month": case "mm": case "m": d = d.AddMonths(n); break;
                case "week": case "wk": case "ww": d = d.AddDays(7 * n); break;
                case "hour": case "hh": d = d.AddHours(n); break;
                case "minute": case "mi": case "n": d = d.AddMinutes(n); break;
                case "second": case "ss": case "s": d = d.AddSeconds(n); break;
                // Any other datepart, quarter or millisecond too, adds days; SQL Server adds
                // quarters or milliseconds.
                default: d = d.AddDays(n); break;
            }
            return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        static object DatePart(object v, Func<DateTime, int> part)
        {
            DateTime d;
            return DateTime.TryParse(Text(v), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? (object)part(d) : DBNull.Value;
        }

        public void Exec(string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, Conn)) cmd.ExecuteNonQuery();
        }

        // Runs one statement (already split off its batch) after the stand-in's few rewrites.
        public SQLiteDataReader Run(string statement, IList<SQLiteParameter> parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(Sql.Rewrite(statement), Conn);
            if (parameters != null) foreach (SQLiteParameter p in parameters) cmd.Parameters.Add(p);
            return cmd.ExecuteReader();
        }

        public void Dispose()
        {
            Conn.Dispose();
        }
    }
}
