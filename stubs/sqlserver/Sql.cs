// Stands in for SQL Server: splits a batch into statements (at ';', and before a DROP that T-SQL runs
// without one) and makes the small syntax rewrites the stand-in allows: N'...' literals, dbo./master.dbo.
// and master.. prefixes, SELECT TOP n (also in a subquery or a UNION arm) as LIMIT n, @@IDENTITY as last_insert_rowid(),
// the type of CONVERT(type, x[, style]) and the datepart of DATEADD as text for Catalog's functions, DELETE/INSERT without FROM/INTO,
// UPDATE alias SET ... FROM table alias ... as an update from a correlated subquery, + beside a string literal
// or a CAST/CONVERT to a character type as ||, #name as the temporary table "#name", and a number glued to a
// keyword (1=1ORDER), and a numeric/dec/decimal/money/smallmoney type in CREATE/ALTER TABLE or after AS (a CAST)
// as "type REAL", so that its values are SQLite REALs and / keeps the fraction as SQL Server's decimal division
// does. ISNULL/LEFT/RIGHT are SQLite keywords, so their calls are quoted to reach the functions that Catalog registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Sql
    {
        [DllImport("libsqlite3.so.0")]
        static extern int sqlite3_complete(byte[] sql);

        static bool Complete(string sql)
        {
            return sqlite3_complete(Encoding.UTF8.GetBytes(sql + "\0")) != 0;
        }

        // Statements end at a ';' where SQLite itself says the text so far is complete, and (T-SQL needs no ';')
        // before a DROP that follows text SQLite calls complete.
        public static List<string> Split(string batch)
        {
            List<string> list = new List<string>();
            int start = 0;
            for (int i = 0; i <= batch.Length; i++)
            {
                bool drop = i > start && i + 4 < batch.Length && char.IsWhiteSpace(batch[i - 1]) && At(batch, i, "drop") && char.IsWhiteSpace(batch[i + 4])
                    && Complete(batch.Substring(start, i - start) + ";");
                if (!drop && i < batch.Length && (batch[i] != ';' || !Complete(batch.Substring(start, i + 1 - start)))) continue;
                string piece = batch.Substring(start, Math.Min(drop ? i : i + 1, batch.Length) - start);
                if (Regex.Replace(piece, @"--[^\n]*|/\*.*?\*/|[\s;]", "", RegexOptions.Singleline).Length > 0) list.Add(piece);
                start = drop ? i : i + 1;
            }
            return list;
        }

        static readonly Regex TopCount = new Regex(@"\G\s*(?:\(\s*(\d+)\s*\)|(\d+))");
        static readonly Regex NextWord = new Regex(@"\G\s*(\w*)");
        static readonly Regex Glued = new Regex(@"^(\d+)(order|group|and|or|union|where|from|then|else|end|when|having)$", RegexOptions.IgnoreCase);
        static readonly Regex CreateTable = new Regex(@"\bcreate\s+(?=table\s*$)", RegexOptions.IgnoreCase);
        static readonly Regex CharType = new Regex(@"^\s*'?n?(var)?char\b|\bas\s+\[?n?(var)?char\]?\s*(\(\s*(\d+|max)\s*\))?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex CharCall = new Regex(@"\b(cast|convert)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex UpdateSet = new Regex(@"^\s*update\s+(\w+)\s+set\s", RegexOptions.IgnoreCase);
        static readonly Regex DecimalType = new Regex(@"^\[?(numeric|dec|decimal|money|smallmoney)\]?$", RegexOptions.IgnoreCase);
        static readonly Regex TableDdl = new Regex(@"^\s*(create|alter)\s+table\b", RegexOptions.IgnoreCase);
        static readonly Regex FromItem = new Regex(@"\Gfrom\s+(\w+)(?:\s+(?:as\s+)?(?!(?:where|left|right|inner|full|cross|join)\b)(\w+))?", RegexOptions.IgnoreCase);

        public static string Rewrite(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            Stack<int> opens = new Stack<int>();             // output positions of the open parentheses
            List<Top> tops = new List<Top> { new Top() };    // the SELECT TOP n at each parenthesis depth
            string last = "", prior = "";                    // the last two words or marks
            int select = 0;                                  // output position of the last SELECT
            int tail = 0, closed = -1, closedEnd = -1;       // output end of the last token; the last closed parenthesis
            Action<string, string> emit = (text, token) => { sb.Append(text); prior = last; last = token; tail = sb.Length; };
            bool ddl = TableDdl.IsMatch(s);
            Func<string, string> typed = t => DecimalType.IsMatch(t) && (ddl || last == "as") ? t + " REAL" : t;  // a decimal type as "type REAL"
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int end = i + 1;
                if (c == '\'' || c == '"' || c == '[')
                {
                    if (c == '[' && At(s, i, "[dbo].")) { i += 6; continue; }
                    char close = c == '[' ? ']' : c;
                    while (end < s.Length)
                    {
                        if (s[end++] != close) continue;
                        if (end < s.Length && s[end] == close) end++;
                        else break;
                    }
                }
                else if (At(s, i, "--") || At(s, i, "/*") || char.IsWhiteSpace(c))
                {
                    if (At(s, i, "--")) while (end < s.Length && s[end] != '\n') end++;
                    else if (At(s, i, "/*")) { end = s.IndexOf("*/", i + 2, StringComparison.Ordinal); end = end < 0 ? s.Length : end + 2; }
                    sb.Append(s, i, end - i);
                    i = end;
                    continue;
                }
                else if (Word(c) && (i == 0 || !(Word(s[i - 1]) || s[i - 1] == '.')))
                {
                    while (end < s.Length && Word(s[end])) end++;
                    string w = s.Substring(i, end - i), lw = w.ToLowerInvariant();
                    if (lw == "n" && end < s.Length && s[end] == '\'') { i = end; continue; }
                    if (At(s, i, "master.dbo.")) { i += 11; continue; }
                    if (At(s, i, "master..")) { i += 8; continue; }
                    if (At(s, i, "dbo.")) { i += 4; continue; }
                    int next = end;
                    while (next < s.Length && char.IsWhiteSpace(s[next])) next++;
                    bool call = next < s.Length && s[next] == '(';
                    Match m = lw == "top" ? TopCount.Match(s, end) : Match.Empty;
                    if (m.Success && (last == "select" || last == "distinct" && prior == "select"))
                    {
                        tops[tops.Count - 1].Limit = m.Groups[1].Value + m.Groups[2].Value;
                        tops[tops.Count - 1].Select = select;
                        i = m.Index + m.Length;
                        continue;
                    }
                    string word = w;
                    if (call && Regex.IsMatch(w, "^(isnull|left|right)$", RegexOptions.IgnoreCase)) word = "\"" + w + "\"";
                    else if (lw == "@@identity") word = "last_insert_rowid()";
                    else if (w.Length > 1 && w[0] == '#')
                    {
                        Match create = CreateTable.Match(sb.ToString());
                        if (create.Success) sb.Insert(create.Index + create.Length, "TEMP ");
                        word = "\"" + w + "\"";
                    }
                    else if (Glued.IsMatch(w)) word = Glued.Replace(w, "$1 $2");
                    else if ((lw == "delete" || lw == "insert") && last == "" && !NextWord.Match(s, end).Groups[1].Value.Equals(lw == "delete" ? "from" : "into", StringComparison.OrdinalIgnoreCase))
                        word = w + (lw == "delete" ? " FROM" : " INTO");
                    else if ((lw == "convert" || lw == "dateadd") && call)
                    {
                        // CONVERT(type, value[, style]), DATEADD(datepart, n, date): the type or datepart goes to Catalog's function as text.
                        int comma = Outside(s, next + 1).First(k => s[k] == ',' || s[k] == ')');
                        emit(w, lw);
                        opens.Push(sb.Length);
                        tops.Add(new Top());
                        emit("('" + s.Substring(next + 1, comma - next - 1).Trim() + "'", "'");
                        i = comma;
                        continue;
                    }
                    if (Regex.IsMatch(lw, "^(union|except|intersect)$")) Limit(sb, tops[tops.Count - 1], tail, true);
                    if (lw == "select") select = sb.Length;
                    emit(typed(word), lw);
                    i = end;
                    continue;
                }
                else if (c == '(') { opens.Push(sb.Length); tops.Add(new Top()); }
                else if (c == ')' && opens.Count > 0)
                {
                    Limit(sb, tops[tops.Count - 1], sb.Length, false);
                    tops.RemoveAt(tops.Count - 1);
                    closed = opens.Pop();
                    closedEnd = sb.Length + 1;
                }
                else if (c == '+' && (last == "'" || closedEnd == tail && CharCall.IsMatch(sb.ToString(0, closed)) && CharType.IsMatch(sb.ToString(closed + 1, closedEnd - closed - 2)) || CharAhead(s, end)))
                {
                    // String + string: SQLite's + adds numbers, || joins text.
                    emit("||", "+");
                    i = end;
                    continue;
                }
                emit(typed(s.Substring(i, end - i)), c == '\'' ? "'" : s.Substring(i, 1));
                i = end;
            }
            Limit(sb, tops[0], tail, false);
            return UpdateFrom(sb.ToString());
        }

        sealed class Top
        {
            public string Limit;
            public int Select;
            public bool Compound;
        }

        // The LIMIT a SELECT TOP n owes at 'at', where its SELECT ends; one arm of a UNION/EXCEPT/INTERSECT
        // becomes SELECT * FROM (arm LIMIT n), as SQLite limits a whole compound otherwise.
        static void Limit(StringBuilder sb, Top top, int at, bool arm)
        {
            if (top.Limit != null && (arm || top.Compound))
            {
                sb.Insert(at, " LIMIT " + top.Limit + ")");
                sb.Insert(top.Select, "SELECT * FROM (");
            }
            else if (top.Limit != null) sb.Insert(at, " LIMIT " + top.Limit);
            top.Limit = null;
            top.Compound |= arm;
        }

        // After a '+': a string literal, or a CAST/CONVERT to a character type.
        static bool CharAhead(string s, int at)
        {
            Match m = Regex.Match(s.Substring(at), @"^\s*(n?'|(cast|convert)\s*\()", RegexOptions.IgnoreCase);
            if (!m.Success || m.Groups[1].Value.EndsWith("'")) return m.Success;
            int open = at + m.Length - 1;
            int close = Outside(s, open + 1).DefaultIfEmpty(s.Length).Last();
            return CharType.IsMatch(s.Substring(open + 1, Math.Max(0, close - open - 1)));
        }

        // UPDATE a SET col = x, ... FROM t a <joins> [WHERE w]: SQLite's UPDATE ... FROM can't join its
        // target, so the values come from a correlated subquery over the rest of the FROM clause.
        static string UpdateFrom(string r)
        {
            Match m = UpdateSet.Match(r);
            if (!m.Success) return r;
            int set = m.Index + m.Length;
            int from = Outside(r, set).FirstOrDefault(k => At(r, k, "from") && (k == 0 || !Word(r[k - 1])) && (k + 4 >= r.Length || !Word(r[k + 4])));
            Match t = from > 0 ? FromItem.Match(r, from) : Match.Empty;
            string target = m.Groups[1].Value, table = t.Groups[1].Value, alias = t.Groups[2].Success ? t.Groups[2].Value : table;
            if (!t.Success || !target.Equals(alias, StringComparison.OrdinalIgnoreCase)) return r;
            List<string> columns = new List<string>(), values = new List<string>();
            int item = set;
            foreach (int k in Outside(r, set).Where(k => k < from && r[k] == ',').Concat(new[] { from }))
            {
                string a = r.Substring(item, k - item);
                int eq = a.IndexOf('=');
                columns.Add(a.Substring(0, eq).Trim().Split('.').Last());
                values.Add(a.Substring(eq + 1).Trim());
                item = k + 1;
            }
            string rest = "(SELECT 1)" + r.Substring(t.Index + t.Length).TrimEnd(' ', '\t', '\r', '\n', ';');
            return "UPDATE " + table + " AS " + alias + " SET (" + string.Join(", ", columns) + ") = (SELECT " + string.Join(", ", values) +
                " FROM " + rest + ") WHERE EXISTS (SELECT 1 FROM " + rest + ")";
        }

        // Positions from 'at' that lie outside quotes, comments and parentheses, up to and with the ')' that closes the text before 'at'.
        static IEnumerable<int> Outside(string s, int at)
        {
            int depth = 0;
            for (int i = at; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'' || c == '"' || c == '[') { i = s.IndexOf(c == '[' ? ']' : c, i + 1); if (i < 0) yield break; }
                else if (At(s, i, "--")) { i = s.IndexOf('\n', i); if (i < 0) yield break; }
                else if (At(s, i, "/*")) { i = s.IndexOf("*/", i, StringComparison.Ordinal) + 1; if (i < 1) yield break; }
                else if (c == '(') depth++;
                else if (c == ')' && --depth < 0) { yield return i; yield break; }
                else if (depth == 0 && c != ')') yield return i;
            }
        }

        static bool Word(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'; }

        static bool At(string s, int i, string what)
        {
            return string.Compare(s, i, what, 0, what.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
