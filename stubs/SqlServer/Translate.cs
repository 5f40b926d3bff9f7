// T-SQL to PostgreSQL, token by token, for the SQL Server stand-in.
using System.Text;

namespace SqlServerStandIn;

sealed class Translator
{
    readonly Func<Tok, string> bind;
    public Translator(Func<Tok, string> bind) { this.bind = bind; }

    // Words that PostgreSQL reserves and T-SQL code may use as plain names.
    static readonly HashSet<string> PgReserved = new()
    {
        "ANALYSE", "ANALYZE", "ARRAY", "ASYMMETRIC", "BOTH", "DO", "INITIALLY", "LATERAL", "LEADING", "LIMIT",
        "LOCALTIME", "LOCALTIMESTAMP", "PLACING", "RETURNING", "SYMMETRIC", "TRAILING", "VARIADIC", "VERBOSE", "WINDOW",
        "CONCURRENTLY", "FREEZE", "ILIKE", "NOTNULL", "OVERLAPS", "SIMILAR", "TABLESAMPLE", "COLLATION"
    };
    static readonly HashSet<string> Hints = new()
    {
        "NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "NOWAIT", "READUNCOMMITTED",
        "READCOMMITTED", "XLOCK", "PAGLOCK", "SERIALIZABLE", "REPEATABLEREAD"
    };
    static readonly Dictionary<string, string> Styles = new()
    {
        ["120"] = "YYYY-MM-DD HH24:MI:SS", ["20"] = "YYYY-MM-DD HH24:MI:SS", ["121"] = "YYYY-MM-DD HH24:MI:SS.MS",
        ["21"] = "YYYY-MM-DD HH24:MI:SS.MS", ["23"] = "YYYY-MM-DD", ["112"] = "YYYYMMDD", ["111"] = "YYYY/MM/DD",
        ["102"] = "YYYY.MM.DD", ["101"] = "MM/DD/YYYY", ["108"] = "HH24:MI:SS", ["8"] = "HH24:MI:SS"
    };

    public static string Q(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
    static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    public static int Match(List<Tok> t, int lp)
    {
        for (int d = 0, i = lp; i < t.Count; i++)
        {
            if (t[i].K == TK.LP) d++;
            else if (t[i].K == TK.RP && --d == 0) return i;
        }
        throw new TsqlError(102, "Incorrect syntax: a parenthesis is not closed.");
    }

    /// <summary>The comma-separated parts of t[from..to).</summary>
    public static List<List<Tok>> Split(List<Tok> t, int from, int to)
    {
        var l = new List<List<Tok>> { new() };
        for (int d = 0, i = from; i < to; i++)
        {
            if (t[i].K == TK.LP) d++; else if (t[i].K == TK.RP) d--;
            if (d == 0 && t[i].K == TK.Comma) l.Add(new()); else l[^1].Add(t[i]);
        }
        return l;
    }

    public static SqlType TypeOf(List<Tok> t)
    {
        int k = 0;
        return new Parser(t).TypeAt(ref k);
    }

    /// <summary>Drops the dbo. prefixes and the table hints (WITH (NOLOCK) ...).</summary>
    public static List<Tok> Clean(List<Tok> t)
    {
        var o = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.K is TK.Word or TK.Name && k.Ident.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].K == TK.Dot) { i++; continue; }
            int j = k.Is("WITH") ? i + 1 : i;
            // Table hints such as NOLOCK are dropped here, so they have no effect in this stub,
            // unlike SQL Server, which applies them to locking.
            if (j + 1 < t.Count && t[j].K == TK.LP && t[j + 1].K == TK.Word && Hints.Contains(t[j + 1].U)) { i = Match(t, j); continue; }
            o.Add(k);
        }
        return o;
    }

    public string Tr(List<Tok> t)
    {
        var o = new StringBuilder();
        var limits = new List<string> { null };
        var suffix = new Dictionary<int, string>();
        void E(string s) { if (o.Length > 0) o.Append(' '); o.Append(s); }
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            var nx = i + 1 < t.Count ? t[i + 1] : null;
            bool call = nx?.K == TK.LP;
            switch (k.K)
            {
                case TK.LP: limits.Add(null); E("("); continue;
                case TK.RP:
                {
                    var lim = limits[^1];
                    if (limits.Count > 1) limits.RemoveAt(limits.Count - 1);
                    if (lim != null) E("LIMIT " + lim);
                    E(")");
                    if (suffix.TryGetValue(i, out var sfx)) E(sfx);
                    continue;
                }
                case TK.Str: E(Lit(k.V)); continue;
                case TK.Name: E(Q(k.V)); continue;
                case TK.Var: case TK.Sys: E(bind(k)); continue;
                case TK.Num: E(k.T.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? $"'\\x{k.T[2..]}'::bytea" : k.T); continue;
                case TK.Op: E(k.T switch { "^" => "#", "!<" => ">=", "!>" => "<=", _ => k.T }); continue;
                case TK.Comma: E(","); continue;
                case TK.Dot: E("."); continue;
                case TK.Semi: continue;
            }
            string u = k.U;
            if (i > 0 && t[i - 1].K == TK.Dot) { E(PgReserved.Contains(u) ? Q(k.T) : k.T); continue; }
            switch (u)
            {
                case "SELECT":
                    E("SELECT");
                    if (nx != null && (nx.Is("DISTINCT") || nx.Is("ALL"))) { E(nx.U); i++; nx = i + 1 < t.Count ? t[i + 1] : null; }
                    if (nx != null && nx.Is("TOP"))
                    {
                        i += 2;
                        string lim;
                        if (t[i].K == TK.LP) { int e = Match(t, i); lim = "(" + Tr(t.GetRange(i + 1, e - i - 1)) + ")"; i = e; }
                        else lim = Tr(t.GetRange(i, 1));
                        if (i + 1 < t.Count && (t[i + 1].Is("PERCENT") || t[i + 1].Is("WITH")))
                            throw new TsqlError(8000, "TOP ... PERCENT / WITH TIES is not supported by the stand-in.");
                        limits[^1] = lim;
                    }
                    continue;
                case "ISNULL" when call: E("coalesce"); continue;
                case "COUNT" when call:
                {
                    E("count");
                    int e = Match(t, i + 1);
                    if (!(e + 1 < t.Count && t[e + 1].Is("OVER"))) suffix[e] = "::int";
                    continue;
                }
                case "COUNT_BIG": E("count"); continue;
                case "DATALENGTH": E("octet_length"); continue;
                case "NEWID": E("gen_random_uuid"); continue;
                case "RAND": E("random"); continue;
                case "REPLICATE": E("repeat"); continue;
                case "CHAR" or "NCHAR" when call: E("chr"); continue;
                // SCOPE_IDENTITY() is bound to the same value as @@IDENTITY in this stub. In SQL
                // Server, SCOPE_IDENTITY() leaves out identities made by triggers, while
                // @@IDENTITY does not.
                case "SCOPE_IDENTITY" when call: E(bind(new Tok { K = TK.Sys, T = "@@IDENTITY" })); i = Match(t, i + 1); continue;
                case "DATEDIFF" or "DATEADD" or "DATEPART" or "DATENAME" when call && i + 2 < t.Count && t[i + 2].K == TK.Word:
                    E(u.ToLowerInvariant()); E("("); E(Lit(t[i + 2].T)); limits.Add(null); i += 2; continue;
                case "CAST" when call:
                {
                    int e = Match(t, i + 1), at = -1;
                    for (int j = i + 2, d = 0; j < e; j++)
                    {
                        if (t[j].K == TK.LP) d++; else if (t[j].K == TK.RP) d--;
                        else if (d == 0 && t[j].Is("AS")) at = j;
                    }
                    if (at < 0) throw new TsqlError(102, "Incorrect syntax near 'CAST'.");
                    E("CAST(" + Tr(t.GetRange(i + 2, at - i - 2)) + " AS " + TypeOf(t.GetRange(at + 1, e - at - 1)).Pg + ")");
                    i = e;
                    continue;
                }
                case "CONVERT" when call:
                {
                    int e = Match(t, i + 1);
                    var a = Split(t, i + 2, e);
                    string ty = TypeOf(a[0]).Pg, ex = Tr(a[1]);
                    // A style is applied only when the target type maps to citext and the style is
                    // listed in Styles. Any other style is dropped silently in this stub, unlike
                    // SQL Server, which formats by many more styles, such as 103.
                    if (a.Count > 2 && ty == "citext" && Styles.TryGetValue(Tr(a[2]), out var fmt)) E($"to_char({ex}, '{fmt}')::citext");
                    else E($"CAST({ex} AS {ty})");
                    i = e;
                    continue;
                }
                case "INFORMATION_SCHEMA" when nx?.K == TK.Dot: E("tsql_info"); continue;
                case "INSERT": E("INSERT"); if (nx != null && !nx.Is("INTO")) E("INTO"); continue;
                case "DELETE": E("DELETE"); if (i == 0 && nx != null && !nx.Is("FROM")) E("FROM"); continue;
                default: E(PgReserved.Contains(u) && !call ? Q(k.T) : k.T); continue;
            }
        }
        if (limits[0] != null) E("LIMIT " + limits[0]);
        return o.ToString();
    }
}
