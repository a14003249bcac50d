// Stand-in for SQL Server (SQLite through Mono.Data.Sqlite): rewrites the T-SQL of EF's SQL generator and of the project's raw SQL for SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SelreRen.Stubs.SqlServerStandIn
{
    static class TSql
    {
        const char Open = '\u0001', Close = '\u0002';   // string literals are set aside as \u0001n\u0002 while rewriting
        const RegexOptions IC = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        const string LocalNow = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        /// <summary>The SQLite text for a T-SQL text. time: a convert(time, ...) was met (its column must read as TimeSpan).
        /// stringColumns: column names that hold text in every table of the model (to tell string + from number +).</summary>
        public static string Rewrite(string sql, ISet<string> stringColumns, out bool time)
        {
            var literals = new List<string>();
            var s = Mask(sql, literals);
            time = false;

            s = Regex.Replace(s, @"\[dbo\]\.|\bdbo\.", "", IC);
            s = Regex.Replace(s, @"\bN(?=" + Open + ")", "", IC);                 // N'..' -> '..'
            s = Regex.Replace(s, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ", IC);
            s = Regex.Replace(s, @"\bDELETE\s+(?!FROM\b)", "DELETE FROM ", IC);
            s = Regex.Replace(s, @"@@ROWCOUNT", "changes()", IC);
            s = Regex.Replace(s, @"\bscope_identity\s*\(\s*\)", "last_insert_rowid()", IC);
            s = Regex.Replace(s, @"\bCOUNT_BIG\s*\(", "COUNT(", IC);
            s = Regex.Replace(s, @"\b(n?varchar|varbinary)\s*\(\s*max\s*\)", "$1", IC);
            s = Regex.Replace(s, @"\b(getdate|sysdatetime)\s*\(\s*\)|\bCURRENT_TIMESTAMP\b", LocalNow, IC);
            s = Regex.Replace(s, @"\b(getutcdate|sysutcdatetime)\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now')", IC);
            s = Functions(s, literals, ref time);
            s = Statements(s);
            s = Top(s);
            s = Apply(s);
            s = Concatenation(s, stringColumns);
            return Unmask(s, literals);
        }

        static string Mask(string sql, List<string> literals)
        {
            var b = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'') { b.Append(sql[i]); continue; }
                int j = i + 1;
                while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                literals.Add(sql.Substring(i, Math.Min(j + 1, sql.Length) - i));
                b.Append(Open).Append(literals.Count - 1).Append(Close);
                i = j;
            }
            return b.ToString();
        }

        static string Unmask(string s, List<string> literals) =>
            Regex.Replace(s, Open + @"(\d+)" + Close, m => literals[int.Parse(m.Groups[1].Value)]);

        // SQL Server's functions that SQLite lacks or spells otherwise; innermost (rightmost) calls first.
        static string Functions(string s, List<string> literals, ref bool time)
        {
            var call = new Regex(@"\b(convert|cast|charindex|len|substring|left|right|datepart|isnull)\s*\(", IC | RegexOptions.RightToLeft);
            for (int from = s.Length; from > 0;)
            {
                var m = call.Match(s, from);
                if (!m.Success) break;
                from = m.Index;
                int open = m.Index + m.Length - 1, close = Match(s, open);
                if (close < 0) continue;
                var args = Split(s.Substring(open + 1, close - open - 1));
                var name = m.Groups[1].Value.ToLowerInvariant();
                string r = null;
                // Aside from cast, each call taken here is a two-argument-or-more call (len and
                // cast take one); CONVERT's third argument (the style) is never read in the
                // convert branch below, so the value converts as if no style were given, unlike
                // SQL Server, which applies it.
                if (args.Count < 2 && name != "len" && name != "cast") continue;
                switch (name)
                {
                    // A conversion to date, datetime or datetime2 returns the value itself, with
                    // its time of day, whereas SQL Server's CONVERT(date, ...) keeps the date
                    // alone.
                    case "convert":
                        var type = args[0].Trim().ToLowerInvariant();
                        if (type == "float" && IsDate(args[1], literals)) r = "(julianday(" + Date(args[1]) + ") - 2415020.5)";   // days since 1900-01-01
                        else if (type == "time") { r = "strftime('%H:%M:%f', " + Date(args[1]) + ")"; time = true; }
                        else if (type.StartsWith("date")) r = "(" + DateLiteral(args[1], literals) + ")";
                        else r = "CAST(" + args[1] + " AS " + args[0] + ")";
                        break;
                    case "cast":
                        var a = Regex.Match(args[0], @"^(.*)\bAS\s+(\w+)[^)]*$", IC | RegexOptions.Singleline);
                        // CAST(x AS date) becomes just (x) here, so any time of day stays in the
                        // value; SQL Server drops it.
                        if (a.Success && a.Groups[2].Value.ToLowerInvariant().StartsWith("date")) r = "(" + a.Groups[1].Value + ")";
                        break;
                    // A third, start-position argument of CHARINDEX is dropped, so the search
                    // always begins at the first character.
                    case "charindex": r = "instr(" + args[1] + ", " + args[0] + ")"; break;
                    // SQLite's length counts trailing spaces, while SQL Server's LEN leaves them
                    // out, so 'ab  ' gives 4 here and 2 there.
                    case "len": r = "length(" + args[0] + ")"; break;
                    case "substring": r = "substr(" + string.Join(",", args) + ")"; break;
                    case "left": r = "substr(" + args[0] + ", 1, " + args[1] + ")"; break;
                    case "right": r = "substr(" + args[0] + ", -(" + args[1] + "))"; break;
                    case "isnull": r = "ifnull(" + string.Join(",", args) + ")"; break;
                    case "datepart":
                        var part = args[0].Trim().ToLowerInvariant();
                        var f = part == "year" ? "%Y" : part == "month" ? "%m" : part == "day" ? "%d" : part == "hour" ? "%H"
                              : part == "minute" ? "%M" : part == "second" ? "%S" : part == "dayofyear" ? "%j" : null;
                        // A part other than those listed (quarter, week, millisecond and the
                        // abbreviations such as yy or dd) keeps its datepart call, which SQLite
                        // has no function for, so the command fails.
                        if (f != null) r = "CAST(strftime('" + f + "', " + args[1] + ") AS int)";
                        else if (part == "weekday") r = "(CAST(strftime('%w', " + args[1] + ") AS int) + 1)";
                        break;
                }
                if (r != null) s = s.Substring(0, m.Index) + r + s.Substring(close + 1);
            }
            return s;
        }

        // EF's '2024-01-02 03:04:05.0000000' written as Mono.Data.Sqlite writes DateTimes ('2024-01-02 03:04:05').
        static string DateLiteral(string arg, List<string> literals)
        {
            var m = Regex.Match(arg, "^\\s*" + Open + @"(\d+)" + Close + "\\s*$");
            if (m.Success)
            {
                int i = int.Parse(m.Groups[1].Value);
                literals[i] = Regex.Replace(literals[i], @"(\.\d*?)0+'$", "$1'").Replace(".'", "'");
            }
            return arg;
        }

        static bool IsDate(string arg, List<string> literals)
        {
            var m = Regex.Match(arg, "^\\s*" + Open + @"(\d+)" + Close + "\\s*$");
            return arg.Trim() == LocalNow || (m.Success && Regex.IsMatch(literals[int.Parse(m.Groups[1].Value)], @"^'\d{4}-\d\d-\d\d"));
        }

        static string Date(string arg) => arg.Trim() == LocalNow ? "'now','localtime'" : arg;

        /// <summary>Index of the parenthesis closing the one at open, or -1.</summary>
        static int Match(string s, int open)
        {
            for (int i = open, depth = 0; i < s.Length; i++)
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            return -1;
        }

        static List<string> Split(string args)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == '(') depth++;
                else if (args[i] == ')') depth--;
                else if (args[i] == ',' && depth == 0) { list.Add(args.Substring(start, i - start)); start = i + 1; }
            list.Add(args.Substring(start));
            return list;
        }

        // EF writes INSERT/UPDATE then SELECT on the next line with no ';' between them.
        static string Statements(string s)
        {
            var b = new StringBuilder();
            var first = new Regex(@"\G\s*(\w+)");
            int depth = 0;
            bool dml = false, lineStart = true;
            for (int i = 0; i < s.Length; i++)
            {
                if (lineStart && depth == 0)
                {
                    var word = first.Match(s, i).Groups[1].Value.ToUpperInvariant();
                    bool statement = word == "SELECT" || word == "INSERT" || word == "UPDATE" || word == "DELETE" || word == "DECLARE";
                    if (statement && dml) b.Append(';');
                    if (statement) dml = word != "SELECT";
                }
                char c = s[i];
                if (c == '(') depth++; else if (c == ')') depth--; else if (c == ';') dml = false;
                b.Append(c);
                lineStart = c == '\n';
            }
            return b.ToString();
        }

        // SELECT TOP (n) ... -> SELECT ... LIMIT n, the LIMIT closing that same select (ahead of its ')' or ';').
        static string Top(string s)
        {
            var top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(\s*([^()]+?)\s*\)", IC | RegexOptions.RightToLeft);
            Match m;
            while ((m = top.Match(s)).Success)
            {
                int end = m.Index + m.Length, depth = 0;
                for (; end < s.Length; end++)
                {
                    if (s[end] == '(') depth++;
                    else if (s[end] == ')' && depth-- == 0) break;
                    else if (s[end] == ';' && depth == 0) break;
                }
                int at = end;
                while (at > 0 && char.IsWhiteSpace(s[at - 1])) at--;
                s = s.Substring(0, at) + " LIMIT " + m.Groups[2].Value + s.Substring(at);
                s = s.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + s.Substring(m.Index + m.Length);
            }
            return s;
        }

        // OUTER/CROSS APPLY (a subquery of one row) AS [L]: SQLite has no lateral join, so each [L].[c] becomes a scalar
        // subquery selecting c's expression from that subquery; an OUTER APPLY goes, a CROSS APPLY becomes a join on
        // the subquery having its row.
        static string Apply(string s)
        {
            var apply = new Regex(@"\b(OUTER|CROSS)\s+APPLY\s*\(", IC | RegexOptions.RightToLeft);
            for (int from = s.Length; from > 0;)
            {
                var m = apply.Match(s, from);
                if (!m.Success) break;
                from = m.Index;
                int open = m.Index + m.Length - 1, close = Match(s, open);
                var alias = close < 0 ? null : Regex.Match(s.Substring(close + 1), @"^\s*AS\s*\[(\w+)\]");
                if (alias == null || !alias.Success) continue;
                var sub = s.Substring(open + 1, close - open - 1);
                int fromAt = TopLevel(sub, "FROM");
                var head = Regex.Match(sub, @"^\s*SELECT\s+(DISTINCT\s+)?", IC);
                if (fromAt < 0 || !head.Success) continue;
                var items = Split(sub.Substring(head.Length, fromAt - head.Length));
                var rest = sub.Substring(fromAt);
                bool oneRow = Regex.IsMatch(rest, @"\bLIMIT\s+1\s*$", IC)
                    || (TopLevel(rest, "GROUP") < 0 && items.All(i => Regex.IsMatch(i, @"^\s*(MAX|MIN|SUM|COUNT|AVG)\s*\(", IC)));
                if (!oneRow) continue;
                var join = m.Groups[1].Value.ToUpperInvariant() == "OUTER" ? ""
                    : "INNER JOIN (SELECT 1 AS [C0]) AS [" + alias.Groups[1].Value + "] ON EXISTS (SELECT 1 " + rest + ")";
                s = s.Substring(0, m.Index) + join + s.Substring(close + 1 + alias.Length);
                foreach (var item in items)
                {
                    var a = Regex.Match(item, @"^(.*)\bAS\s+\[(\w+)\]\s*$", IC | RegexOptions.Singleline);
                    if (!a.Success) continue;
                    var column = "(SELECT " + head.Groups[1].Value + a.Groups[1].Value + " " + rest + ")";
                    s = s.Replace("[" + alias.Groups[1].Value + "].[" + a.Groups[2].Value + "]", column);
                }
            }
            return s;
        }

        // Index of a keyword outside parentheses, or -1.
        static int TopLevel(string s, string keyword)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (depth == 0 && string.Compare(s, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !char.IsLetterOrDigit(s[i - 1])) && (i + keyword.Length == s.Length || !char.IsLetterOrDigit(s[i + keyword.Length])))
                    return i;
            return -1;
        }

        // SQL Server's + joins strings; SQLite's || does. A + is taken for strings when an operand beside it is a
        // string literal, a cast to a string type, a column that holds text, or a string already joined by ||.
        static string Concatenation(string s, ISet<string> stringColumns)
        {
            for (bool changed = true; changed;)
            {
                changed = false;
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] != '+' || (i + 1 < s.Length && s[i + 1] == '+')) continue;
                    int l = Left(s, i), r = Right(s, i + 1);
                    var left = s.Substring(l, i - l);
                    var right = s.Substring(i + 1, r - (i + 1));
                    // A + between operands not recognised as text (a parameter, or a column whose
                    // name holds a number in some table) stays +, which SQLite evaluates as
                    // numeric addition, so two text values give a number where SQL Server would
                    // join them.
                    bool text = Stringy(left, stringColumns) || Stringy(right, stringColumns)
                        || s.Substring(0, l).TrimEnd().EndsWith("||") || s.Substring(r).TrimStart().StartsWith("||");
                    if (!text) continue;
                    s = s.Substring(0, i) + "||" + s.Substring(i + 1);
                    changed = true;
                }
            }
            return s;
        }

        static bool Stringy(string operand, ISet<string> stringColumns)
        {
            var o = operand.Trim();
            if (Regex.IsMatch(o, "^" + Open + @"\d+" + Close + "$")) return true;
            if (Regex.IsMatch(o, @"^CAST\s*\(.*\bAS\s+n?(var)?char\b[^)]*\)$", IC | RegexOptions.Singleline)) return true;
            if (Regex.IsMatch(o, @"^(lower|upper|ltrim|rtrim|trim|replace|substr|substring)\s*\(", IC)) return true;
            if (Regex.IsMatch(o, @"^CASE\b.*\bTHEN\s+" + Open, IC | RegexOptions.Singleline)) return true;
            if (o.StartsWith("(") && o.EndsWith(")")) return o.Contains("||") || Stringy(o.Substring(1, o.Length - 2), stringColumns);
            var column = Regex.Match(o, @"^(?:\[\w+\]\.)?\[(\w+)\]$");
            return column.Success && stringColumns != null && stringColumns.Contains(column.Groups[1].Value);
        }

        // Start of the operand ending just before index i.
        static int Left(string s, int i)
        {
            int j = i;
            while (j > 0 && char.IsWhiteSpace(s[j - 1])) j--;
            if (j == 0) return j;
            if (s[j - 1] == ')')
            {
                for (int depth = 0; j > 0; j--)
                {
                    if (s[j - 1] == ')') depth++;
                    else if (s[j - 1] == '(' && --depth == 0) { j--; break; }
                }
                while (j > 0 && (char.IsLetterOrDigit(s[j - 1]) || s[j - 1] == '_')) j--;   // a function's name
                return j;
            }
            if (Regex.IsMatch(s.Substring(0, j), @"\bEND$", IC))   // CASE ... END
            {
                int depth = 0;
                foreach (Match w in Regex.Matches(s.Substring(0, j), @"\b(CASE|END)\b", IC | RegexOptions.RightToLeft))
                {
                    depth += w.Value.ToUpperInvariant() == "END" ? 1 : -1;
                    if (depth == 0) return w.Index;
                }
            }
            while (j > 0 && !char.IsWhiteSpace(s[j - 1]) && "(,=<>+-*/|".IndexOf(s[j - 1]) < 0) j--;
            return j;
        }

        // End (exclusive) of the operand starting just after index i.
        static int Right(string s, int i)
        {
            int j = i;
            while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
            if (j < s.Length && s[j] == '(') return Match(s, j) + 1;
            var word = Regex.Match(s.Substring(j), @"^(\w+)\s*\(");
            if (word.Success) return Match(s, j + word.Length - 1) + 1;
            if (Regex.IsMatch(s.Substring(j), @"^CASE\b", IC))
            {
                int depth = 0;
                foreach (Match w in Regex.Matches(s.Substring(j), @"\b(CASE|END)\b", IC))
                {
                    depth += w.Value.ToUpperInvariant() == "CASE" ? 1 : -1;
                    if (depth == 0) return j + w.Index + w.Length;
                }
            }
            while (j < s.Length && !char.IsWhiteSpace(s[j]) && "),=<>+-*/|".IndexOf(s[j]) < 0) j++;
            return j;
        }
    }
}
