// T-SQL for the SQL Server stand-in: tokens, statements and the declared types of variables.
using System.Globalization;
using System.Text;
using NpgsqlTypes;

namespace SqlServerStandIn;

enum TK { Word, Name, Var, Sys, Str, Num, Op, LP, RP, Comma, Semi, Dot }

/// <summary>A token; <see cref="V"/> is the value of a string or a [quoted] name.</summary>
sealed class Tok
{
    public TK K; public string T, V; public int Pos;
    public string U => T.ToUpperInvariant();
    public bool Is(string w) => K == TK.Word && string.Equals(T, w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => K == TK.Op && T == o;
    /// <summary>The name a Word or Name token stands for, as spelled.</summary>
    public string Ident => K == TK.Name ? V : T;
    public override string ToString() => T;
}

static class Lexer
{
    static readonly string[] Ops2 = { "<=", ">=", "<>", "!=", "!<", "!>", "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=" };

    public static List<Tok> Lex(string s)
    {
        var l = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int d = 0;
                do
                {
                    if (i + 1 < n && s[i] == '/' && s[i + 1] == '*') { d++; i += 2; }
                    else if (i + 1 < n && s[i] == '*' && s[i + 1] == '/') { d--; i += 2; }
                    else i++;
                } while (d > 0 && i < n);
                continue;
            }
            int st = i; TK k; string v = null;
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; v = Quoted(s, ref i, '\''); k = TK.Str; }
            else if (c == '\'') { v = Quoted(s, ref i, '\''); k = TK.Str; }
            else if (c == '[') { v = Quoted(s, ref i, ']'); k = TK.Name; }
            else if (c == '"') { v = Quoted(s, ref i, '"'); k = TK.Name; }
            else if (c == '@')
            {
                i++; k = TK.Var;
                if (i < n && s[i] == '@') { i++; k = TK.Sys; }
                while (i < n && WordChar(s[i])) i++;
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                k = TK.Num;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                else
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                }
            }
            else if (char.IsLetter(c) || c == '_' || c == '#') { k = TK.Word; while (i < n && WordChar(s[i])) i++; }
            else if (c == '(') { k = TK.LP; i++; }
            else if (c == ')') { k = TK.RP; i++; }
            else if (c == ',') { k = TK.Comma; i++; }
            else if (c == ';') { k = TK.Semi; i++; }
            else if (c == '.') { k = TK.Dot; i++; }
            else
            {
                k = TK.Op;
                i += i + 1 < n && Ops2.Contains(s.Substring(i, 2)) ? 2 : 1;
            }
            l.Add(new Tok { K = k, T = s[st..i], V = v, Pos = st });
        }
        return l;
    }

    static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';

    static string Quoted(string s, ref int i, char close)
    {
        var sb = new StringBuilder(); i++;
        while (true)
        {
            if (i >= s.Length) throw new TsqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
            if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; return sb.ToString(); }
            sb.Append(s[i++]);
        }
    }
}

/// <summary>A declared T-SQL type (of a variable or parameter), with its PostgreSQL counterpart.</summary>
sealed class SqlType
{
    public string Name; public int Len, Scale;
    public SqlType(string name, int len = 0, int scale = 0) { Name = name.ToLowerInvariant(); Len = len; Scale = scale; }
    public bool IsString => Name is "char" or "nchar" or "varchar" or "nvarchar" or "text" or "ntext" or "sysname" or "xml";

    /// <summary>
    /// The length in float(n) is ignored, so every float maps to double precision, while SQL Server
    /// makes float(1) to float(24) a 4-byte real.
    /// </summary>
    public string Pg => Name switch
    {
        "int" or "integer" => "integer",
        "bigint" => "bigint",
        "smallint" or "tinyint" => "smallint",
        "bit" => "boolean",
        "decimal" or "numeric" or "dec" => Len > 0 ? $"numeric({Len},{Scale})" : "numeric(18,0)",
        "money" => "numeric(19,4)",
        "smallmoney" => "numeric(10,4)",
        "float" => "double precision",
        "real" => "real",
        "datetime" => "timestamp(3)",
        "smalldatetime" => "timestamp(0)",
        "datetime2" => "timestamp",
        "date" => "date",
        "time" => "time",
        "uniqueidentifier" => "uuid",
        "binary" or "varbinary" or "image" => "bytea",
        _ when IsString => "citext",
        _ => throw new TsqlError(2715, $"Column, parameter, or variable: cannot find data type {Name}.")
    };

    public NpgsqlDbType Db => Pg switch
    {
        "integer" => NpgsqlDbType.Integer, "bigint" => NpgsqlDbType.Bigint, "smallint" => NpgsqlDbType.Smallint,
        "boolean" => NpgsqlDbType.Boolean, "double precision" => NpgsqlDbType.Double, "real" => NpgsqlDbType.Real,
        "date" => NpgsqlDbType.Date, "time" => NpgsqlDbType.Time, "uuid" => NpgsqlDbType.Uuid, "bytea" => NpgsqlDbType.Bytea,
        "citext" => NpgsqlDbType.Citext,
        var p when p.StartsWith("timestamp") => NpgsqlDbType.Timestamp,
        _ => NpgsqlDbType.Numeric
    };

    /// <summary>Converts a value to this type, as an assignment to a variable of this type does.</summary>
    public object Convert(object v)
    {
        if (v == null || v is DBNull) return null;
        var inv = CultureInfo.InvariantCulture;
        decimal Num() => v is bool b ? (b ? 1 : 0) : v is string s ? decimal.Parse(s.Trim(), inv) : System.Convert.ToDecimal(v, inv);
        switch (Pg)
        {
            // A string with a fraction, such as '2.7', is parsed as a decimal and truncated to 2
            // here, where SQL Server raises a conversion error for such a string; the bigint and
            // smallint cases below behave the same way.
            case "integer": return (int)decimal.Truncate(Num());
            case "bigint": return (long)decimal.Truncate(Num());
            case "smallint": return (short)decimal.Truncate(Num());
            case "boolean":
                // Every string other than '1' or 'true' gives false here, while SQL Server raises
                // a conversion error for a string it cannot read as a bit, such as 'yes'.
                if (v is string s) return s.Trim() is "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
                return Num() != 0;
            case "double precision": return System.Convert.ToDouble(v, inv);
            case "real": return System.Convert.ToSingle(v, inv);
            case "date": case "time": case "uuid": case "bytea": return v is DateOnly d0 ? d0.ToDateTime(TimeOnly.MinValue) : v;
            case "citext":
            {
                var str = TypeInfo.Str(v);
                return Len > 0 && str.Length > Len ? str[..Len] : str;
            }
            default:
                if (Pg.StartsWith("timestamp")) return v is DateTime dt ? dt : v is DateOnly d1 ? d1.ToDateTime(TimeOnly.MinValue) : DateTime.Parse(v.ToString(), inv);
                return Num();
        }
    }
}

abstract class Stmt { }
sealed class SqlS : Stmt { public List<Tok> T; }
sealed class BlockS : Stmt { public List<Stmt> Body = new(); }
sealed class IfS : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
sealed class WhileS : Stmt { public List<Tok> Cond; public Stmt Body; }
sealed class DeclareS : Stmt { public List<(string Name, SqlType Type, List<Tok> Init)> Vars = new(); }
sealed class SetS : Stmt { public string Var, Op; public List<Tok> Expr; }
sealed class ReturnS : Stmt { public List<Tok> Expr; }
sealed class ExecS : Stmt { public List<Tok> Dynamic; public string Proc, RetVar; public List<Arg> Args = new(); }
sealed class Arg { public string Name; public List<Tok> Expr; public bool Output; }
sealed class CreateProcS : Stmt { public Proc Proc; public int Pos; public bool Alter; }
/// <summary>BREAK, CONTINUE, BEGIN TRAN, COMMIT, ROLLBACK, PRINT, RAISERROR, USE and SET options.</summary>
sealed class WordS : Stmt { public string Word; public List<Tok> Expr; }

sealed class Param { public string Name; public SqlType Type; public List<Tok> Default; public bool Output; }
sealed class Proc { public string Name; public List<Param> Params = new(); public List<Stmt> Body; }

/// <summary>Splits tokens into statements (T-SQL needs no separators: a statement keyword starts the next one).</summary>
sealed class Parser
{
    readonly List<Tok> t; int i;
    public Parser(List<Tok> toks) { t = toks; }
    public SqlType TypeAt(ref int k) { i = k; var r = Type(); k = i; return r; }

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "WHILE", "RETURN", "EXEC",
        "EXECUTE", "CREATE", "DROP", "ALTER", "TRUNCATE", "PRINT", "RAISERROR", "COMMIT", "ROLLBACK", "BREAK", "CONTINUE",
        "GRANT", "USE"
    };

    Tok P(int o = 0) => i + o < t.Count ? t[i + o] : null;
    bool At(string w, int o = 0) => P(o)?.Is(w) == true;
    Exception Err() => new TsqlError(102, P() == null ? "Incorrect syntax near the end of the batch." : $"Incorrect syntax near '{P().T}'.");
    void Expect(TK k) { if (P()?.K != k) throw Err(); i++; }
    void Semis() { while (P()?.K == TK.Semi) i++; }

    public List<Stmt> All()
    {
        var l = new List<Stmt>();
        for (Semis(); P() != null; Semis()) l.Add(Stmt());
        return l;
    }

    Stmt Stmt()
    {
        var k = P();
        if (k.K != TK.Word) throw Err();
        switch (k.U)
        {
            case "BEGIN":
                if (At("TRAN", 1) || At("TRANSACTION", 1)) { i += 2; SkipName(); return new WordS { Word = "BEGIN TRAN" }; }
                i++;
                var b = new BlockS();
                for (Semis(); !At("END"); Semis())
                {
                    if (P() == null) throw Err();
                    b.Body.Add(Stmt());
                }
                i++;
                return b;
            case "IF":
            {
                i++;
                var s = new IfS { Cond = Collect(null) };
                s.Then = Stmt();
                int save = i; Semis();
                if (At("ELSE")) { i++; s.Else = Stmt(); } else i = save;
                return s;
            }
            case "WHILE":
                i++;
                return new WhileS { Cond = Collect(null), Body = Stmt() };
            case "DECLARE":
            {
                i++;
                var d = new DeclareS();
                while (true)
                {
                    if (P()?.K != TK.Var) throw Err();
                    string name = P().T; i++;
                    if (At("AS")) i++;
                    if (At("TABLE") || At("CURSOR")) throw new TsqlError(8000, "Table variables and cursors are not supported by the stand-in.");
                    var ty = Type();
                    List<Tok> init = null;
                    if (P()?.IsOp("=") == true) { i++; init = Collect(null, true); }
                    d.Vars.Add((name, ty, init));
                    if (P()?.K != TK.Comma) break;
                    i++;
                }
                return d;
            }
            case "SET":
                i++;
                if (P()?.K == TK.Var && P(1)?.K == TK.Op)
                {
                    var s = new SetS { Var = P().T, Op = P(1).T };
                    i += 2; s.Expr = Collect(null);
                    return s;
                }
                return new WordS { Word = "SET", Expr = Collect(null) };
            case "RETURN": i++; return new ReturnS { Expr = Collect(null) };
            case "EXEC": case "EXECUTE": i++; return Exec();
            case "CREATE": case "ALTER":
                if (At("PROC", 1) || At("PROCEDURE", 1)) return CreateProc();
                // Statements before CREATE VIEW in the same batch are accepted here, whereas SQL
                // Server requires CREATE VIEW to be the first statement of its batch.
                if (At("VIEW", 1)) { var all = t.GetRange(i, t.Count - i); i = t.Count; return new SqlS { T = all }; }
                return new SqlS { T = Collect(k.U) };
            case "BREAK": case "CONTINUE": i++; return new WordS { Word = k.U };
            case "COMMIT": case "ROLLBACK":
                i++;
                if (At("TRAN") || At("TRANSACTION") || At("WORK")) { i++; SkipName(); }
                return new WordS { Word = k.U };
            case "PRINT": case "RAISERROR": case "USE": i++; return new WordS { Word = k.U, Expr = Collect(null) };
            case "ELSE": case "END": throw Err();
            case "SELECT": case "INSERT": case "UPDATE": case "DELETE": case "WITH": case "TRUNCATE": case "DROP": case "GRANT":
            case "DENY": case "REVOKE": return new SqlS { T = Collect(k.U) };
            default: return i == 0 ? Exec() : new SqlS { T = Collect(k.U) }; // a procedure named first in a batch runs without EXEC
        }
    }

    void SkipName() { if (P()?.K is TK.Word or TK.Name or TK.Var && !Starts.Contains(P().T)) i++; }

    /// <summary>Tokens up to the end of the statement (or expression, when <paramref name="kind"/> is null).</summary>
    List<Tok> Collect(string kind, bool comma = false)
    {
        var l = new List<Tok>();
        int depth = 0, cases = 0, start = i;
        bool setUsed = false, dmlUsed = false;
        for (; i < t.Count; i++)
        {
            var k = t[i];
            if (depth == 0 && (k.K == TK.Semi || (comma && k.K == TK.Comma))) break;
            if (k.K == TK.Word)
            {
                string u = k.U;
                if (u == "CASE") cases++;
                else if (u == "END" && cases > 0) { cases--; l.Add(k); continue; }
                else if (depth == 0 && (kind == null || i > start) && Starts.Contains(u) && !(cases > 0 && u == "ELSE"))
                {
                    string prev = l.Count > 0 ? l[^1].U : "";
                    bool ok = u == "SELECT" && prev is "UNION" or "ALL" or "EXCEPT" or "INTERSECT";
                    if (!ok && kind == "INSERT" && !dmlUsed && u is "SELECT" or "EXEC" or "EXECUTE") ok = dmlUsed = true;
                    if (!ok && kind == "UPDATE" && !setUsed && u == "SET") ok = setUsed = true;
                    if (!ok && kind == "WITH" && !dmlUsed && u is "SELECT" or "INSERT" or "UPDATE" or "DELETE") ok = dmlUsed = true;
                    if (!ok && kind == "WITH" && !setUsed && u == "SET") ok = setUsed = true;
                    if (!ok && kind == "ALTER" && u is "ALTER" or "DROP") ok = true;
                    if (!ok) break;
                }
            }
            if (k.K == TK.LP) depth++;
            else if (k.K == TK.RP) { if (depth == 0) break; depth--; }
            l.Add(k);
        }
        return l;
    }

    /// <summary>A type name with its optional (length), (precision, scale) or (max).</summary>
    SqlType Type()
    {
        var k = P();
        if (k?.K is not (TK.Word or TK.Name)) throw Err();
        i++;
        string name = k.Ident;
        if (name.Equals("double", StringComparison.OrdinalIgnoreCase) && At("PRECISION")) { i++; name = "float"; }
        var ty = new SqlType(name);
        if (P()?.K == TK.LP)
        {
            i++;
            if (At("MAX")) { ty.Len = -1; i++; }
            else { ty.Len = int.Parse(P().T); i++; if (P()?.K == TK.Comma) { i++; ty.Scale = int.Parse(P().T); i++; } }
            Expect(TK.RP);
        }
        if (At("VARYING")) i++;
        return ty;
    }

    string QualifiedName()
    {
        string name = null;
        while (P()?.K is TK.Word or TK.Name)
        {
            name = P().Ident; i++;
            if (P()?.K != TK.Dot) break;
            i++;
        }
        return name ?? throw Err();
    }

    Stmt Exec()
    {
        var s = new ExecS();
        if (P()?.K == TK.LP)
        {
            int d = 0; i++;
            var e = new List<Tok>();
            for (; ; i++)
            {
                var k = P() ?? throw Err();
                if (k.K == TK.LP) d++;
                else if (k.K == TK.RP && d-- == 0) { i++; break; }
                e.Add(k);
            }
            s.Dynamic = e;
            return s;
        }
        if (P()?.K == TK.Var && P(1)?.IsOp("=") == true) { s.RetVar = P().T; i += 2; }
        s.Proc = QualifiedName();
        var rest = Collect(null);
        for (int j = 0; j < rest.Count;)
        {
            var a = new Arg();
            if (rest[j].K == TK.Var && j + 1 < rest.Count && rest[j + 1].IsOp("=")) { a.Name = rest[j].T; j += 2; }
            int d = 0; a.Expr = new List<Tok>();
            for (; j < rest.Count && !(d == 0 && rest[j].K == TK.Comma); j++)
            {
                if (rest[j].K == TK.LP) d++; else if (rest[j].K == TK.RP) d--;
                a.Expr.Add(rest[j]);
            }
            j++;
            if (a.Expr.Count > 1 && (a.Expr[^1].Is("OUTPUT") || a.Expr[^1].Is("OUT"))) { a.Output = true; a.Expr.RemoveAt(a.Expr.Count - 1); }
            s.Args.Add(a);
        }
        return s;
    }

    Stmt CreateProc()
    {
        var s = new CreateProcS { Pos = P().Pos, Alter = At("ALTER"), Proc = new Proc() };
        i += 2;
        s.Proc.Name = QualifiedName();
        // The ;number suffix of a numbered procedure is dropped, so numbered procedures sharing
        // one name are not kept apart as they are in SQL Server.
        if (P()?.K == TK.Semi && P(1)?.K == TK.Num) i += 2;
        s.Proc.Params = Params(true);
        if (At("WITH"))
            while (!At("AS") || At("EXECUTE", -1)) { if (P() == null) throw Err(); i++; }
        if (!At("AS")) throw Err();
        i++;
        s.Proc.Body = All();
        // As with views, CREATE PROCEDURE may follow other statements in the batch here, which SQL
        // Server refuses; in both, the procedure body runs to the end of the batch.
        i = t.Count;
        return s;
    }

    /// <summary>Parameter declarations: of a procedure, or the @params text of sp_executesql.</summary>
    public List<Param> Params(bool proc)
    {
        var l = new List<Param>();
        bool paren = P()?.K == TK.LP;
        if (paren) i++;
        while (P()?.K == TK.Var)
        {
            var p = new Param { Name = P().T }; i++;
            if (At("AS")) i++;
            p.Type = Type();
            if (P()?.IsOp("=") == true)
            {
                i++; p.Default = new List<Tok>();
                while (P() != null && P().K != TK.Comma && !(paren && P().K == TK.RP) && !At("OUT") && !At("OUTPUT") && !At("READONLY") && !(proc && At("AS")))
                    p.Default.Add(t[i++]);
            }
            while (At("OUT") || At("OUTPUT") || At("READONLY")) { p.Output |= !At("READONLY"); i++; }
            l.Add(p);
            if (P()?.K != TK.Comma) break;
            i++;
        }
        if (paren) Expect(TK.RP);
        return l;
    }
}
