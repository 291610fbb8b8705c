// Stands in for SQL Server: splits a batch into statements and makes the few rewrites the stand-in
// allows (N'...' literals, dbo./master.dbo. prefixes, SELECT TOP n on a single SELECT); ISNULL/LEFT/RIGHT
// are SQLite keywords, so their calls are quoted to reach the functions that Catalog registers.
using System;
using System.Collections.Generic;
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

        // Statements end at a ';' where SQLite itself says the text so far is complete.
        public static List<string> Split(string batch)
        {
            List<string> list = new List<string>();
            int start = 0;
            for (int i = 0; i <= batch.Length; i++)
            {
                if (i < batch.Length && (batch[i] != ';' || !Complete(batch.Substring(start, i + 1 - start)))) continue;
                string piece = batch.Substring(start, Math.Min(i + 1, batch.Length) - start);
                if (Regex.Replace(piece, @"--[^\n]*|/\*.*?\*/|[\s;]", "", RegexOptions.Singleline).Length > 0) list.Add(piece);
                start = i + 1;
            }
            return list;
        }

        static readonly Regex Top = new Regex(@"^\s*select\s+(distinct\s+)?top\s*(\(\s*(\d+)\s*\)|(\d+))\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public static string Rewrite(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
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
                else if (At(s, i, "--")) { while (end < s.Length && s[end] != '\n') end++; }
                else if (At(s, i, "/*")) { end = s.IndexOf("*/", i + 2, StringComparison.Ordinal); end = end < 0 ? s.Length : end + 2; }
                else if (Word(c) && (i == 0 || !(Word(s[i - 1]) || s[i - 1] == '.')))
                {
                    while (end < s.Length && Word(s[end])) end++;
                    string w = s.Substring(i, end - i);
                    if ((w == "N" || w == "n") && end < s.Length && s[end] == '\'') { i = end; continue; }
                    if (At(s, i, "master.dbo.")) { i += 11; continue; }
                    if (At(s, i, "dbo.")) { i += 4; continue; }
                    int next = end;
                    while (next < s.Length && char.IsWhiteSpace(s[next])) next++;
                    if (next < s.Length && s[next] == '(' && Regex.IsMatch(w, "^(isnull|left|right)$", RegexOptions.IgnoreCase))
                    {
                        sb.Append('"').Append(w).Append('"');
                        i = end;
                        continue;
                    }
                }
                sb.Append(s, i, end - i);
                i = end;
            }
            string r = sb.ToString();
            Match m = Top.Match(r);
            if (m.Success && Regex.Matches(r, @"\bselect\b", RegexOptions.IgnoreCase).Count == 1)
                r = "SELECT " + m.Groups[1].Value + m.Groups[5].Value + " LIMIT " + m.Groups[3].Value + m.Groups[4].Value;
            return r;
        }

        static bool Word(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'; }

        static bool At(string s, int i, string what)
        {
            return string.Compare(s, i, what, 0, what.Length, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
