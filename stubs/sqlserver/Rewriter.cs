// Stand-in for SQL Server: turns the T-SQL forms that this code and EF6 send into PostgreSQL.
// A SQL Server database is a PostgreSQL schema; unquoted and [bracketed] names fold to lower case.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public static class Rewriter
    {
        static readonly Regex Lex = new Regex(
            @"\s+|--[^\n]*|/\*.*?\*/|[Nn]?'(?:[^']|'')*'|\[(?:[^\]]|\]\])*\]|""[^""]*""|0[xX][0-9A-Fa-f]*|\d+(?:\.\d+)?(?:[eE][-+]?\d+)?|@@?\w+|[A-Za-z_#][\w$#]*|<>|!=|>=|<=|::|.",
            RegexOptions.Singleline | RegexOptions.Compiled);

        static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE" };

        public static bool IsSpace(string t) => t.Length == 0 || char.IsWhiteSpace(t[0]) || t.StartsWith("--") || t.StartsWith("/*");
        static bool IsWord(string t) => t.Length > 0 && (char.IsLetter(t[0]) || t[0] == '_' || t[0] == '#');
        static bool IsIdent(string t) => IsWord(t) || t.StartsWith("[") || t.StartsWith("\"");
        static bool Is(string t, string w) => string.Equals(t, w, StringComparison.OrdinalIgnoreCase);

        /// <summary>The name without brackets or quotes, as written.</summary>
        public static string Unquote(string t) =>
            t.StartsWith("[") ? t.Substring(1, t.Length - 2).Replace("]]", "]") : t.StartsWith("\"") ? t.Trim('"') : t;

        static string Pg(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        /// <summary>Splits a batch into statements: at ';' and at a keyword that starts a new statement.</summary>
        public static List<List<string>> Split(string sql)
        {
            var result = new List<List<string>>();
            var cur = new List<string>();
            int depth = 0;
            bool insertWaitsSelect = false;
            foreach (Match m in Lex.Matches(sql))
            {
                var t = m.Value;
                if (t == "(") depth++;
                if (t == ")") depth--;
                if (t == ";" && depth == 0) { Flush(); continue; }
                if (depth == 0 && IsWord(t) && StatementStarts.Contains(t) && cur.Any(x => !IsSpace(x)))
                {
                    if (!(Is(t, "SELECT") && insertWaitsSelect)) Flush();
                }
                if (Is(t, "INSERT") && depth == 0) insertWaitsSelect = true;
                if (Is(t, "VALUES") || Is(t, "SELECT")) insertWaitsSelect = false;
                cur.Add(t);
            }
            Flush();
            return result;

            void Flush()
            {
                if (cur.Any(x => !IsSpace(x))) result.Add(cur);
                cur = new List<string>();
                insertWaitsSelect = false;
            }
        }

        public static string FirstWord(List<string> toks) => toks.FirstOrDefault(x => !IsSpace(x)) ?? "";

        /// <summary>Maps each name of the statement, lower-cased, to its first spelling in it.</summary>
        public static Dictionary<string, string> Spellings(List<string> toks)
        {
            var map = new Dictionary<string, string>();
            foreach (var t in toks)
                if (IsIdent(t))
                {
                    var n = Unquote(t);
                    if (!map.ContainsKey(n.ToLowerInvariant())) map[n.ToLowerInvariant()] = n;
                }
            return map;
        }

        /// <summary>Rewrites one T-SQL statement for PostgreSQL. lastCount stands for @@ROWCOUNT.</summary>
        public static string Rewrite(List<string> input, long lastCount)
        {
            var t = input.Where(x => !x.StartsWith("--") && !x.StartsWith("/*")).ToList();
            int N(int i) { i++; while (i < t.Count && IsSpace(t[i])) i++; return i; }
            string At(int i) => i < t.Count ? t[i] : "";
            int Close(int open) { int d = 0; for (int i = open; i < t.Count; i++) { if (t[i] == "(") d++; if (t[i] == ")" && --d == 0) return i; } return t.Count - 1; }
            void Blank(int from, int to) { for (int k = from; k <= to && k < t.Count; k++) t[k] = ""; }

            bool ddl = Is(FirstWord(t), "CREATE");

            // Table hints, database prefixes ([db]..t, [db].[dbo].t, [dbo].t), brackets.
            for (int i = 0; i < t.Count; i++)
            {
                if (Is(t[i], "WITH") && At(N(i)) == "(" && Is(At(N(N(i))), "NOLOCK")) { Blank(i, Close(N(i))); continue; }
                if (!IsIdent(t[i]) || i > 0 && t[i - 1] == ".") continue;
                int a = N(i), b = N(a);
                if (At(a) == "." && At(b) == "." && IsIdent(At(N(b)))) { t[i] = Pg(Unquote(t[i])); Blank(i + 1, b - 1); i = b; continue; }
                if (At(a) == "." && IsIdent(At(b)) && Is(Unquote(At(b)), "dbo") && At(N(b)) == ".") { t[i] = Pg(Unquote(t[i])); Blank(a + 1, N(b)); i = N(b); continue; }
                if (Is(Unquote(t[i]), "dbo") && At(a) == "." && IsIdent(At(b))) { Blank(i, b - 1); i = b - 1; }
            }

            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Length > 1 && (x[0] == 'N' || x[0] == 'n') && x[1] == '\'') t[i] = x.Substring(1);
                else if (x.StartsWith("0x") || x.StartsWith("0X")) t[i] = "'\\x" + x.Substring(2) + "'::bytea";
                else if (Is(x, "ISNULL")) t[i] = "COALESCE";
                else if (Is(x, "scope_identity")) t[i] = "lastval";
                else if (Is(x, "@@ROWCOUNT")) t[i] = lastCount.ToString();
                else if (Is(x, "COUNT") && At(N(i)) == "(") { t[i] = "CAST(COUNT"; t[Close(N(i))] += " AS int)"; } // int, as SQL Server's
                else if (Is(x, "INSERT") && !Is(At(N(i)), "INTO")) t[i] = "INSERT INTO";
                else if (Is(x, "DELETE") && !Is(At(N(i)), "FROM")) t[i] = "DELETE FROM";
                else if (Is(x, "CONVERT") && At(N(i)) == "(")
                {
                    // CONVERT(type, expr) -> CAST(expr AS type)
                    int open = N(i), close = Close(open), comma = open, d = 0;
                    for (int k = open; k < close; k++) { if (t[k] == "(") d++; if (t[k] == ")") d--; if (t[k] == "," && d == 1) { comma = k; break; } }
                    var type = string.Concat(t.Skip(open + 1).Take(comma - open - 1));
                    Blank(open + 1, comma);
                    t[i] = "CAST"; t[close] = " AS " + MapType(type.Trim()) + ")";
                }
                else if (Is(x, "CAST") && At(N(i)) == "(")
                {
                    int open = N(i), close = Close(open), d = 0;
                    for (int k = open; k < close; k++)
                    {
                        if (t[k] == "(") d++; if (t[k] == ")") d--;
                        if (d == 1 && Is(t[k], "AS")) { var type = string.Concat(t.Skip(k + 1).Take(close - k - 1)); Blank(k + 1, close - 1); t[k] = "AS " + MapType(type.Trim()); }
                    }
                }
            }

            // TOP n -> LIMIT n at the end of the same SELECT.
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t[i], "TOP")) continue;
                int a = N(i), end = a; string n;
                if (t[a] == "(") { end = Close(a); n = string.Concat(t.Skip(a + 1).Take(end - a - 1)); } else n = t[a];
                Blank(i, end);
                int d = 0, k = end + 1;
                for (; k < t.Count; k++) { if (t[k] == "(") d++; if (t[k] == ")" && --d < 0) break; }
                t.Insert(k, " LIMIT " + n + " ");
            }

            // OUTER APPLY (q) a -> LEFT JOIN LATERAL (q) a ON TRUE.
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t[i], "OUTER") || !Is(At(N(i)), "APPLY")) continue;
                t[i] = "LEFT JOIN LATERAL"; Blank(i + 1, N(i));
                int close = Close(N(i)), alias = N(close);
                if (Is(At(alias), "AS")) alias = N(alias);
                t[alias] += " ON TRUE";
            }

            // SELECT list items written "alias = expr" -> "expr AS alias".
            for (int i = 0; i < t.Count; i++)
            {
                if (!Is(t[i], "SELECT")) continue;
                int d = 0, start = N(i);
                while (Is(At(start), "DISTINCT") || Is(At(start), "ALL")) start = N(start);
                for (int k = start; k < t.Count; k++)
                {
                    if (k == start && IsIdent(t[k]) && At(N(k)) == "=")
                    {
                        var alias = t[k]; Blank(k, N(k));
                        int e = k, dd = 0;
                        for (; e < t.Count; e++)
                        {
                            if (t[e] == "(") dd++; if (t[e] == ")" && --dd < 0) break;
                            if (dd == 0 && (t[e] == "," || Is(t[e], "FROM") || Is(t[e], "LIMIT") || t[e].StartsWith(" LIMIT"))) break;
                        }
                        t.Insert(e, " AS " + Pg(Unquote(alias)) + " ");
                        k = e;
                    }
                    if (t[k] == "(") d++;
                    if (t[k] == ")" && --d < 0) break;
                    if (d == 0 && t[k] == ",") start = N(k);
                    if (d == 0 && (Is(t[k], "FROM") || Is(t[k], "WHERE"))) break;
                }
            }

            if (ddl) RewriteDdl(t);

            for (int i = 0; i < t.Count; i++)
                if (t[i].StartsWith("[") || t[i].StartsWith("\"")) t[i] = Pg(Unquote(t[i]));
            return string.Concat(t);
        }

        /// <summary>CREATE TABLE: column types and IDENTITY.</summary>
        static void RewriteDdl(List<string> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var u = Unquote(t[i]);
                if (Is(u, "IDENTITY") && i + 1 < t.Count)
                {
                    int k = i + 1; while (k < t.Count && IsSpace(t[k])) k++;
                    if (k < t.Count && t[k] == "(") { while (t[k] != ")") t[k++] = ""; t[k] = ""; }
                    // Any (seed, increment) after IDENTITY is blanked, so the column counts 1, 2,
                    // 3 from PostgreSQL's defaults, whereas SQL Server starts an IDENTITY(100, 10)
                    // column at 100 and steps by 10.
                    t[i] = "GENERATED BY DEFAULT AS IDENTITY";
                }
                else if (IsIdent(t[i]) && i > 0 && (IsSpace(t[i - 1]) || t[i - 1] == "(" || t[i - 1] == ","))
                {
                    // a type after a column name: "[Name] nvarchar(max)"
                    int p = i - 1; while (p >= 0 && IsSpace(t[p])) p--;
                    if (p < 0 || !IsIdent(t[p]) || IsKeyword(t[p])) continue;
                    int k = i + 1; while (k < t.Count && IsSpace(t[k])) k++;
                    string args = "";
                    if (k < t.Count && t[k] == "(") { int s = k; while (t[k] != ")") k++; args = string.Concat(t.Skip(s).Take(k - s + 1)); }
                    else k = i;
                    var mapped = MapType(u + args);
                    if (mapped != u + args) { for (int j = i; j <= k; j++) t[j] = ""; t[i] = mapped; }
                }
            }
        }

        static bool IsKeyword(string t) => Regex.IsMatch(t, "^(NOT|NULL|PRIMARY|KEY|TABLE|AS)$", RegexOptions.IgnoreCase);

        /// <summary>A SQL Server type name, with its arguments, as PostgreSQL's.</summary>
        public static string MapType(string type)
        {
            var m = Regex.Match(type.Replace(" ", ""), @"^\[?(\w+)\]?(\(.*\))?$");
            if (!m.Success) return type;
            var name = m.Groups[1].Value.ToLowerInvariant();
            var args = m.Groups[2].Value;
            bool max = Is(args, "(max)");
            switch (name)
            {
                // A varchar or nvarchar with no length becomes unbounded text here, while SQL
                // Server reads a missing length as 1 in a column or variable declaration and as 30
                // in CAST or CONVERT; nvarchar(50) keeps its length as varchar(50).
                case "nvarchar": case "varchar": return max || args == "" ? "text" : "varchar" + args;
                case "bit": return "boolean";
                // SQL Server's datetime rounds to steps of about 3 ms and datetime2 keeps 100 ns,
                // while PostgreSQL's timestamp keeps microseconds, so stored times can differ in
                // their last digits.
                case "datetime": case "datetime2": return "timestamp";
                // Arguments are dropped, so float(24), single precision in SQL Server, also
                // becomes double precision.
                case "float": return "double precision";
                case "varbinary": return "bytea";
                // A bare decimal becomes numeric with no fixed precision or scale, so fractions
                // are kept; SQL Server reads a bare decimal as decimal(18, 0) and rounds them
                // away.
                case "decimal": return "numeric" + args;
                default: return type;
            }
        }
    }
}
