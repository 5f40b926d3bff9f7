// The statement interpreter of the SQL Server stand-in: batches, procedures and RPC calls, run on PostgreSQL.
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

sealed class Var { public SqlType Type; public object Value; }

sealed class Scope
{
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public bool Nested; public int Ret;
}

enum Flow { Next, Return, Break, Continue }

/// <summary>What the stand-in keeps beside the tables: the spelling of names, identity columns and procedures.</summary>
sealed class Catalog
{
    readonly object gate = new();
    readonly Dictionary<string, Dictionary<string, string>> cols = new();
    readonly Dictionary<string, string> any = new(), ident = new();
    readonly Dictionary<string, string> src = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);

    public Catalog(NpgsqlConnection c)
    {
        using (var r = new NpgsqlCommand("SELECT tbl, name, ident FROM tds_cols", c).ExecuteReader())
            while (r.Read()) Mem(r.GetString(0), r.GetString(1), r.GetBoolean(2));
        using (var r = new NpgsqlCommand("SELECT name, src FROM tds_procs", c).ExecuteReader())
            while (r.Read()) src[r.GetString(0)] = r.GetString(1);
    }

    void Mem(string tbl, string name, bool isIdent)
    {
        if (!cols.TryGetValue(tbl, out var m)) cols[tbl] = m = new();
        m[name.ToLowerInvariant()] = name;
        any.TryAdd(name.ToLowerInvariant(), name);
        if (isIdent) ident[tbl] = name.ToLowerInvariant();
    }

    static void Exec(NpgsqlConnection c, string sql, params object[] args)
    {
        using var cmd = new NpgsqlCommand(sql, c);
        foreach (var a in args) cmd.Parameters.Add(new NpgsqlParameter { Value = a });
        cmd.ExecuteNonQuery();
    }

    public void AddColumn(NpgsqlConnection c, string tbl, string name, bool isIdent)
    {
        tbl = tbl.ToLowerInvariant();
        lock (gate) Mem(tbl, name, isIdent);
        Exec(c, "INSERT INTO tds_cols VALUES ($1, $2, $3, $4) ON CONFLICT (tbl, col) DO UPDATE SET name = EXCLUDED.name, ident = EXCLUDED.ident",
            tbl, name.ToLowerInvariant(), name, isIdent);
    }

    public void DropTable(NpgsqlConnection c, string tbl)
    {
        tbl = tbl.ToLowerInvariant();
        lock (gate) { cols.Remove(tbl); ident.Remove(tbl); }
        Exec(c, "DELETE FROM tds_cols WHERE tbl = $1", tbl);
    }

    public string Identity(string tbl) { lock (gate) return ident.GetValueOrDefault(tbl.ToLowerInvariant()); }
    public List<KeyValuePair<string, string>> Identities() { lock (gate) return ident.ToList(); }

    /// <summary>A result column's name as the query or the schema spells it (PostgreSQL folds names to lower case).</summary>
    public string Spell(string lname, List<Tok> toks)
    {
        if (lname == "?column?") return "";
        for (int i = 0, d = 0; i < toks.Count; i++)
        {
            var k = toks[i];
            if (k.K == TK.LP) d++; else if (k.K == TK.RP) d--;
            else if (d == 0 && k.Is("FROM")) break;
            else if (k.K is TK.Word or TK.Name && k.Ident.Equals(lname, StringComparison.OrdinalIgnoreCase)) return k.Ident;
        }
        lock (gate)
        {
            foreach (var k in toks)
                if (k.K is TK.Word or TK.Name && cols.TryGetValue(k.Ident.ToLowerInvariant(), out var m) && m.TryGetValue(lname, out var s))
                    return s;
            return any.GetValueOrDefault(lname, lname);
        }
    }

    public Proc GetProc(string name)
    {
        lock (gate)
        {
            if (procs.TryGetValue(name, out var p)) return p;
            if (!src.TryGetValue(name, out var s)) return null;
            return procs[name] = ((CreateProcS)new Parser(Lexer.Lex(s)).All()[0]).Proc;
        }
    }

    public void SaveProc(NpgsqlConnection c, Proc p, string source, bool alter)
    {
        lock (gate)
        {
            if (alter != src.ContainsKey(p.Name))
                throw alter ? new TsqlError(208, $"Invalid object name '{p.Name}'.") : new TsqlError(2714, $"There is already an object named '{p.Name}' in the database.");
            src[p.Name] = source; procs[p.Name] = p;
        }
        Exec(c, "INSERT INTO tds_procs (name, src) VALUES ($1, $2) ON CONFLICT (name) DO UPDATE SET src = EXCLUDED.src", p.Name, source);
    }

    public void DropProc(NpgsqlConnection c, string name)
    {
        lock (gate)
        {
            if (!src.Remove(name)) throw new TsqlError(3701, $"Cannot drop the procedure '{name}', because it does not exist or you do not have permission.");
            procs.Remove(name);
        }
        Exec(c, "DELETE FROM tds_procs WHERE name = $1", name);
    }
}

/// <summary>One client's session: its PostgreSQL connection, @@IDENTITY, @@ROWCOUNT and NOCOUNT.</summary>
sealed class Session : IDisposable
{
    readonly NpgsqlConnection pg; readonly Catalog cat; readonly TokenWriter tw;
    decimal? identity; long rowCount; bool noCount; int tran;
    string text = "";

    public Session(Server srv, string db, TokenWriter tw)
    {
        this.tw = tw;
        srv.Ensure(db, false);
        pg = srv.Open(db);
        cat = srv.CatalogOf(db, pg);
    }

    public void Dispose() => pg.Dispose();

    /// <summary>What sp_reset_connection does for a pooled connection taken again.</summary>
    public void Reset()
    {
        noCount = false; identity = null; rowCount = 0;
        if (tran > 0) { tran = 0; Scalar("ROLLBACK", new()); }
    }

    static TsqlError ToTsql(Exception ex)
    {
        if (ex is TsqlError t) return t;
        // Only a handful of PostgreSQL error states map onto SQL Server numbers; any other error
        // becomes 50000, whereas SQL Server reports its own specific number.
        if (ex is PostgresException p)
            return new TsqlError(p.SqlState switch
            {
                "42P01" => 208, "42703" => 207, "23505" => 2627, "23502" => 515, "42P07" => 2714, "22001" => 8152,
                "22P02" => 245, "23503" => 547, "42601" => 102, "42883" => 402, _ => 50000
            }, p.MessageText);
        Console.Error.WriteLine(ex);
        return new TsqlError(50000, ex.Message);
    }

    void Fail(Exception ex, byte token) { tw.Err(ToTsql(ex)); tw.Done(token, TokenWriter.Error, 0, 0); }

    public void Batch(string sql)
    {
        try { RunText(sql, new Scope()); tw.Done(0xFD, 0, 0, 0); }
        catch (Exception ex) { Fail(ex, 0xFD); }
    }

    /// <summary>Runs one batch of a schema file; returns the error message, or null.</summary>
    public string Load(string sql)
    {
        try { RunText(sql, new Scope()); return null; }
        catch (Exception ex) { return ToTsql(ex).Message; }
    }

    public void Rpc(string name, List<RpcArg> args)
    {
        try
        {
            var sc = new Scope { Nested = true };
            string bare = name.Split('.')[^1].Trim('[', ']');
            var vals = args.Select(a => (a.Name.Length > 0 ? a.Name : null, a.Value)).ToList();
            Param[] bound;
            int ret = 0;
            if (bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) bound = ExecuteSql(vals, sc);
            else ret = Call(bare, vals, sc, out bound);
            tw.ReturnStatus(ret);
            for (int j = 0; j < args.Count; j++)
                if (args[j].Output && bound[j] != null) tw.ReturnValue(j, args[j].Name, args[j].Type, sc.Vars[bound[j].Name].Value);
            tw.Done(0xFE, 0, 0, 0);
        }
        catch (Exception ex) { Fail(ex, 0xFE); }
    }

    Flow RunText(string sql, Scope sc)
    {
        var stmts = new Parser(Lexer.Lex(sql)).All();
        string save = text; text = sql;
        try { return Run(stmts, sc); }
        finally { text = save; }
    }

    Flow Run(List<Stmt> body, Scope sc)
    {
        foreach (var s in body)
        {
            var f = Exec(s, sc);
            if (f != Flow.Next) return f;
        }
        return Flow.Next;
    }

    Flow Exec(Stmt s, Scope sc)
    {
        switch (s)
        {
            case SqlS q: Sql(q.T, sc); return Flow.Next;
            case BlockS b: return Run(b.Body, sc);
            case IfS f: return Cond(f.Cond, sc) ? Exec(f.Then, sc) : f.Else == null ? Flow.Next : Exec(f.Else, sc);
            case WhileS w:
                while (Cond(w.Cond, sc))
                {
                    var f = Exec(w.Body, sc);
                    if (f == Flow.Break) break;
                    if (f == Flow.Return) return f;
                }
                return Flow.Next;
            case DeclareS d:
                foreach (var v in d.Vars) sc.Vars[v.Name] = new Var { Type = v.Type, Value = v.Init == null ? null : v.Type.Convert(Eval(v.Init, sc)) };
                return Flow.Next;
            case SetS st:
            {
                var v = Lookup(st.Var, sc);
                var e = st.Op == "=" ? st.Expr : new List<Tok> { new() { K = TK.Var, T = st.Var }, new() { K = TK.Op, T = st.Op[..1] }, new() { K = TK.LP, T = "(" } }
                    .Concat(st.Expr).Append(new Tok { K = TK.RP, T = ")" }).ToList();
                v.Value = v.Type.Convert(Eval(e, sc));
                return Flow.Next;
            }
            case ReturnS r: sc.Ret = r.Expr.Count == 0 ? 0 : Convert.ToInt32(Eval(r.Expr, sc) ?? 0); return Flow.Return;
            case ExecS e: ExecStmt(e, sc); return Flow.Next;
            case CreateProcS c: cat.SaveProc(pg, c.Proc, text[c.Pos..], c.Alter); return Flow.Next;
            case WordS w: return Word(w, sc);
        }
        throw new TsqlError(102, "Unknown statement.");
    }

    Var Lookup(string name, Scope sc) =>
        sc.Vars.TryGetValue(name, out var v) ? v : throw new TsqlError(137, $"Must declare the scalar variable \"{name}\".");

    static NpgsqlParameter Param(NpgsqlDbType t, object v) => new() { NpgsqlDbType = t, Value = v ?? DBNull.Value };

    /// <summary>Variables become positional PostgreSQL parameters of the declared type.</summary>
    Translator Tr(Scope sc, List<NpgsqlParameter> ps)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        return new Translator(k =>
        {
            if (map.TryGetValue(k.T, out var s)) return s;
            if (k.K == TK.Sys)
            {
                switch (k.U)
                {
                    // In this stub @@ERROR is always 0, @@SPID always 1 and @@VERSION a fixed
                    // string, whereas SQL Server returns the last statement's error number, the
                    // session id and its real version text.
                    case "@@ERROR": return "0";
                    case "@@SPID": return "1";
                    case "@@VERSION": return "'Microsoft SQL Server (DRALEVIA stand-in on PostgreSQL)'";
                    case "@@IDENTITY": ps.Add(Param(NpgsqlDbType.Numeric, identity)); break;
                    case "@@ROWCOUNT": ps.Add(Param(NpgsqlDbType.Integer, (int)rowCount)); break;
                    case "@@TRANCOUNT": ps.Add(Param(NpgsqlDbType.Integer, tran)); break;
                    default: throw new TsqlError(137, $"{k.T} is not supported by the stand-in.");
                }
            }
            else
            {
                var v = Lookup(k.T, sc);
                ps.Add(Param(v.Type.Db, v.Value));
            }
            return map[k.T] = "$" + ps.Count;
        });
    }

    NpgsqlCommand Command(string sql, List<NpgsqlParameter> ps)
    {
        var c = new NpgsqlCommand(sql, pg);
        c.Parameters.AddRange(ps.ToArray());
        return c;
    }

    object Scalar(string sql, List<NpgsqlParameter> ps)
    {
        using var c = Command(sql, ps);
        var v = c.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    object Eval(List<Tok> e, Scope sc)
    {
        if (e.Count == 1)
        {
            var k = e[0];
            if (k.K == TK.Str) return k.V;
            if (k.K == TK.Var) return Lookup(k.T, sc).Value;
            if (k.Is("NULL")) return null;
            if (k.K == TK.Num && int.TryParse(k.T, out int n)) return n;
        }
        if (e.Count == 0) throw new TsqlError(102, "Incorrect syntax: an expression is missing.");
        var ps = new List<NpgsqlParameter>();
        return Scalar("SELECT " + Tr(sc, ps).Tr(e), ps);
    }

    bool Cond(List<Tok> e, Scope sc)
    {
        var ps = new List<NpgsqlParameter>();
        return Convert.ToInt32(Scalar("SELECT CASE WHEN " + Tr(sc, ps).Tr(e) + " THEN 1 ELSE 0 END", ps)) == 1;
    }

    void Done(Scope sc, ushort cmd, long count) =>
        tw.Done(sc.Nested ? (byte)0xFF : (byte)0xFD, (ushort)(TokenWriter.More | (cmd != 0 && !noCount ? TokenWriter.Count : 0)), cmd, count);

    Flow Word(WordS w, Scope sc)
    {
        switch (w.Word)
        {
            case "BREAK": return Flow.Break;
            case "CONTINUE": return Flow.Continue;
            case "BEGIN TRAN": if (tran++ == 0) Scalar("BEGIN", new()); break;
            case "COMMIT": if (tran > 0 && --tran == 0) Scalar("COMMIT", new()); break;
            case "ROLLBACK": if (tran > 0) { tran = 0; Scalar("ROLLBACK", new()); } break;
            case "RAISERROR":
            {
                var e = w.Expr.Count > 0 && w.Expr[0].K == TK.LP ? w.Expr.GetRange(1, w.Expr.Count - 2) : w.Expr;
                var a = Translator.Split(e, 0, e.Count);
                int sev = a.Count > 1 ? Convert.ToInt32(Eval(a[1], sc)) : 16;
                // Arguments after the severity are never substituted into the message. A severity
                // of 10 or less does nothing here, whereas SQL Server sends it to the client as an
                // informational message.
                if (sev > 10) throw new TsqlError(50000, TypeInfo.Str(Eval(a[0], sc)), (byte)sev);
                break;
            }
            case "SET":
                // Any other SET option is ignored, IDENTITY_INSERT ON included. Identity columns
                // are created GENERATED BY DEFAULT, so explicit values are accepted at any time,
                // which SQL Server refuses unless IDENTITY_INSERT is ON.
                if (w.Expr.Count > 1 && w.Expr[0].Is("NOCOUNT")) noCount = w.Expr[1].Is("ON");
                else if (w.Expr.Count > 2 && w.Expr[0].Is("IDENTITY_INSERT") && w.Expr[^1].Is("OFF"))
                    Resync(w.Expr[^2].Ident.ToLowerInvariant());
                break;
        }
        return Flow.Next;
    }

    /// <summary>Moves an identity column's sequence past the rows inserted with explicit values.</summary>
    public void Resync(string tbl = null)
    {
        foreach (var (t, col) in cat.Identities())
            if (tbl == null || t == tbl)
                Scalar($"SELECT setval(pg_get_serial_sequence('{Translator.Q(t).Replace("'", "''")}', '{col.Replace("'", "''")}'), coalesce(max({Translator.Q(col)}), 0) + 1, false) FROM {Translator.Q(t)}", new());
    }

    int Call(string name, List<(string Name, object Value)> args, Scope sc, out Param[] bound)
    {
        var p = cat.GetProc(name) ?? throw new TsqlError(2812, $"Could not find stored procedure '{name}'.");
        bound = new Param[args.Count];
        for (int j = 0; j < args.Count; j++)
        {
            var (an, av) = args[j];
            var q = an != null ? p.Params.Find(x => x.Name.Equals(an, StringComparison.OrdinalIgnoreCase)) : j < p.Params.Count ? p.Params[j] : null;
            if (q == null)
                throw an != null ? new TsqlError(8145, $"{an} is not a parameter for procedure {p.Name}.") : new TsqlError(8144, $"Procedure or function {p.Name} has too many arguments specified.");
            bound[j] = q;
            sc.Vars[q.Name] = new Var { Type = q.Type, Value = q.Type.Convert(av) };
        }
        foreach (var q in p.Params.Where(q => !sc.Vars.ContainsKey(q.Name)))
        {
            if (q.Default == null) throw new TsqlError(201, $"Procedure or function '{p.Name}' expects parameter '{q.Name}', which was not supplied.");
            sc.Vars[q.Name] = new Var { Type = q.Type, Value = q.Type.Convert(Eval(q.Default, sc)) };
        }
        bool nc = noCount;
        try { Run(p.Body, sc); }
        catch (TsqlError e) { if (e.Proc == "") e.Proc = p.Name; throw; }
        finally { noCount = nc; }
        return sc.Ret;
    }

    /// <summary>sp_executesql: the statement, the declarations of its parameters, then their values.</summary>
    Param[] ExecuteSql(List<(string Name, object Value)> args, Scope sc)
    {
        var bound = new Param[args.Count];
        var decl = args.Count > 1 && args[1].Value is string d ? new Parser(Lexer.Lex(d)).Params(false) : new List<Param>();
        for (int j = 2; j < args.Count; j++)
        {
            var (an, av) = args[j];
            var q = an != null ? decl.Find(x => x.Name.Equals(an, StringComparison.OrdinalIgnoreCase)) : j - 2 < decl.Count ? decl[j - 2] : null;
            bound[j] = q ?? throw new TsqlError(8145, $"{an} is not a parameter for procedure sp_executesql.");
            sc.Vars[q.Name] = new Var { Type = q.Type, Value = q.Type.Convert(av) };
        }
        RunText(TypeInfo.Str(args.Count > 0 ? args[0].Value : null) ?? "", sc);
        return bound;
    }

    void ExecStmt(ExecS e, Scope sc)
    {
        if (e.Dynamic != null) { RunText(TypeInfo.Str(Eval(e.Dynamic, sc)) ?? "", new Scope { Nested = true }); return; }
        var inner = new Scope { Nested = true };
        var vals = e.Args.Select(a => (a.Name, Eval(a.Expr, sc))).ToList();
        Param[] bound; int ret = 0;
        if (e.Proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) bound = ExecuteSql(vals, inner);
        else ret = Call(e.Proc, vals, inner, out bound);
        for (int j = 0; j < e.Args.Count; j++)
            if (e.Args[j].Output && e.Args[j].Expr.Count == 1 && e.Args[j].Expr[0].K == TK.Var && bound[j] != null)
            {
                var v = Lookup(e.Args[j].Expr[0].T, sc);
                v.Value = v.Type.Convert(inner.Vars[bound[j].Name].Value);
            }
        if (e.RetVar != null) Lookup(e.RetVar, sc).Value = ret;
    }

    void Sql(List<Tok> raw, Scope sc)
    {
        var t = Translator.Clean(raw);
        var ps = new List<NpgsqlParameter>();
        var tr = Tr(sc, ps);
        string u0 = t[0].U;
        ushort cmd = u0 switch
        {
            "SELECT" => TokenWriter.CmdSelect, "INSERT" => TokenWriter.CmdInsert, "UPDATE" => TokenWriter.CmdUpdate,
            "DELETE" => TokenWriter.CmdDelete, _ => 0
        };
        string sql, identCol = null;
        List<Var> assign = null;
        Action after = null;
        switch (u0)
        {
            case "SELECT": sql = tr.Tr(Assignments(t, sc, out assign)); break;
            case "INSERT":
                sql = tr.Tr(t);
                identCol = cat.Identity(t[t[1].Is("INTO") ? 2 : 1].Ident);
                if (identCol != null) sql += " RETURNING " + Translator.Q(identCol);
                break;
            case "CREATE": case "ALTER": sql = Ddl(t, tr, out after); break;
            case "DROP": sql = Drop(t, tr, out after); break;
            case "TRUNCATE": sql = tr.Tr(t) + " RESTART IDENTITY"; break;
            // Permission statements are accepted and ignored, whereas SQL Server applies them.
            case "GRANT": case "DENY": case "REVOKE": return;
            default: sql = tr.Tr(t); break;
        }
        long count = 0;
        if (sql != null)
        {
            using var c = Command(sql, ps);
            using var r = c.ExecuteReader();
            if (identCol != null)
                while (r.Read()) { count++; identity = Convert.ToDecimal(r.GetValue(0)); }
            else if (r.FieldCount > 0)
            {
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i) switch { DateOnly d => d.ToDateTime(TimeOnly.MinValue), uint u => (long)u, char ch => ch.ToString(), var v => v };
                    rows.Add(row);
                }
                count = rows.Count;
                if (cmd == 0) cmd = TokenWriter.CmdSelect;
                if (assign != null)
                    foreach (var row in rows)
                        for (int i = 0; i < assign.Count; i++) assign[i].Value = assign[i].Type.Convert(row[i]);
                else
                {
                    var cols = new List<Col>();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        var ft = r.GetFieldType(i);
                        if (ft == typeof(DateOnly)) ft = typeof(DateTime);
                        cols.Add(new Col(cat.Spell(r.GetName(i), raw), TypeInfo.ForColumn(ft, rows.Select(x => x[i]))));
                    }
                    tw.Result(cols, rows);
                }
            }
            else count = Math.Max(r.RecordsAffected, 0);
        }
        after?.Invoke();
        rowCount = count;
        Done(sc, cmd, count);
    }

    /// <summary>SELECT @v = expr, ... : the expressions are selected and the last row is assigned.</summary>
    List<Tok> Assignments(List<Tok> t, Scope sc, out List<Var> vars)
    {
        vars = null;
        int s = 1;
        if (s < t.Count && (t[s].Is("DISTINCT") || t[s].Is("ALL"))) s++;
        if (s < t.Count && t[s].Is("TOP")) s = t[s + 1].K == TK.LP ? Translator.Match(t, s + 1) + 1 : s + 2;
        if (!(s + 1 < t.Count && t[s].K == TK.Var && t[s + 1].IsOp("="))) return t;
        int end = s;
        for (int d = 0; end < t.Count; end++)
        {
            if (t[end].K == TK.LP) d++; else if (t[end].K == TK.RP) d--;
            else if (d == 0 && t[end].K == TK.Word && t[end].U is "FROM" or "WHERE" or "GROUP" or "ORDER" or "UNION" or "HAVING") break;
        }
        vars = new List<Var>();
        var o = t.GetRange(0, s);
        foreach (var item in Translator.Split(t, s, end))
        {
            if (!(item.Count > 2 && item[0].K == TK.Var && item[1].IsOp("=")))
                throw new TsqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            vars.Add(Lookup(item[0].T, sc));
            if (o.Count > s) o.Add(new Tok { K = TK.Comma, T = "," });
            o.AddRange(item.Skip(2));
        }
        o.AddRange(t.Skip(end));
        return o;
    }

    string Ddl(List<Tok> t, Translator tr, out Action after)
    {
        after = null;
        string what = t[1].U;
        if (what == "TABLE" && t[0].Is("CREATE")) return CreateTable(t, tr, out after);
        if (what == "TABLE") return AlterTable(t, tr, out after);
        if (what == "VIEW")
        {
            string v = t[2].Ident; int i = 3;
            string list = "";
            if (t[i].K == TK.LP) { int e = Translator.Match(t, i); list = "(" + string.Join(", ", Translator.Split(t, i + 1, e).Select(x => Translator.Q(x[0].Ident))) + ")"; i = e + 1; }
            while (i < t.Count && !t[i].Is("AS")) i++;
            var body = t.Skip(i + 1).ToList();
            after = () =>
            {
                cat.DropTable(pg, v);
                using var r = new NpgsqlCommand($"SELECT * FROM {Translator.Q(v)} LIMIT 0", pg).ExecuteReader();
                var names = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToList();
                r.Close();
                foreach (var n in names) cat.AddColumn(pg, v, cat.Spell(n, body), false);
            };
            return (t[0].Is("ALTER") ? "CREATE OR REPLACE VIEW " : "CREATE VIEW ") + Translator.Q(v) + list + " AS " + tr.Tr(body);
        }
        if (t.Take(4).Any(x => x.Is("INDEX")))
        {
            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED")) continue;
                if (t[i].Is("WITH") && i + 1 < t.Count && t[i + 1].K == TK.LP) { i = Translator.Match(t, i + 1); continue; }
                if (t[i].Is("ON") && i + 1 < t.Count && t[i + 1].Ident.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                o.Add(t[i]);
            }
            return tr.Tr(o);
        }
        // Only tables, views and indexes can be created or altered here. Statements such as CREATE
        // FUNCTION or CREATE TRIGGER, which SQL Server runs, fail with error 8000.
        throw new TsqlError(8000, $"{t[0].U} {what} is not supported by the stand-in.");
    }

    string CreateTable(List<Tok> t, Translator tr, out Action after)
    {
        string tbl = t[2].Ident;
        if (t.Count < 4 || t[3].K != TK.LP) throw new TsqlError(102, $"Incorrect syntax near '{tbl}'.");
        int e = Translator.Match(t, 3);
        var cols = new List<(string, bool)>();
        var parts = Translator.Split(t, 4, e).Select(el => Element(el, tr, cols)).ToList();
        after = () =>
        {
            cat.DropTable(pg, tbl);
            foreach (var (n, id) in cols) cat.AddColumn(pg, tbl, n, id);
        };
        return $"CREATE {(tbl.StartsWith('#') ? "TEMP " : "")}TABLE {Translator.Q(tbl)} ({string.Join(", ", parts)})";
    }

    static bool IsConstraint(List<Tok> el) => el[0].K == TK.Word && el[0].U is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK" or "INDEX";

    string Element(List<Tok> el, Translator tr, List<(string, bool)> cols)
    {
        if (IsConstraint(el))
        {
            var o = new List<Tok>();
            for (int i = 0; i < el.Count; i++)
            {
                if (el[i].K == TK.Word && el[i].U is "CLUSTERED" or "NONCLUSTERED" or "ASC" or "DESC") continue;
                if (el[i].Is("WITH") && i + 1 < el.Count && el[i + 1].K == TK.LP) { i = Translator.Match(el, i + 1); continue; }
                if (el[i].Is("ON") && i + 1 < el.Count && el[i + 1].Ident.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                o.Add(el[i]);
            }
            return tr.Tr(o);
        }
        string name = el[0].Ident;
        int k = 1;
        var sb = new System.Text.StringBuilder(Translator.Q(name) + " " + new Parser(el).TypeAt(ref k).Pg);
        bool ident = false;
        var rest = new List<Tok>();
        for (; k < el.Count; k++)
        {
            var x = el[k];
            if (x.Is("IDENTITY"))
            {
                ident = true;
                string opt = "";
                if (k + 1 < el.Count && el[k + 1].K == TK.LP)
                {
                    int e = Translator.Match(el, k + 1);
                    var a = Translator.Split(el, k + 2, e);
                    if (a.Count == 2) opt = $" (START WITH {string.Concat(a[0].Select(z => z.T))} INCREMENT BY {string.Concat(a[1].Select(z => z.T))})";
                    k = e;
                }
                sb.Append(" GENERATED BY DEFAULT AS IDENTITY" + opt);
            }
            else if (x.Is("COLLATE")) k++;
            else if (x.Is("NOT") && k + 1 < el.Count && el[k + 1].Is("FOR")) k += 2;
            else if (!(x.K == TK.Word && x.U is "CLUSTERED" or "NONCLUSTERED" or "ROWGUIDCOL" or "SPARSE")) rest.Add(x);
        }
        if (rest.Count > 0) sb.Append(' ').Append(tr.Tr(rest));
        cols.Add((name, ident));
        return sb.ToString();
    }

    string AlterTable(List<Tok> t, Translator tr, out Action after)
    {
        after = null;
        string tbl = t[2].Ident, head = "ALTER TABLE " + Translator.Q(tbl) + " ";
        int i = 3;
        if (t[i].Is("WITH") && (t[i + 1].Is("CHECK") || t[i + 1].Is("NOCHECK"))) i += 2;
        // Enabling or disabling constraints does nothing in this stub, whereas SQL Server switches
        // the constraint on or off.
        if (t[i].Is("CHECK") || t[i].Is("NOCHECK")) return null;
        if (t[i].Is("ADD"))
        {
            var cols = new List<(string, bool)>();
            var parts = new List<string>();
            foreach (var el in Translator.Split(t, i + 1, t.Count))
            {
                int df = el.FindIndex(x => x.Is("DEFAULT")), fr = el.FindIndex(x => x.Is("FOR"));
                if (IsConstraint(el) && df > 0 && fr > df)
                    parts.Add($"ALTER COLUMN {Translator.Q(el[fr + 1].Ident)} SET DEFAULT {tr.Tr(el.GetRange(df + 1, fr - df - 1))}");
                else parts.Add((IsConstraint(el) ? "ADD " : "ADD COLUMN ") + Element(el, tr, cols));
            }
            after = () => { foreach (var (n, id) in cols) cat.AddColumn(pg, tbl, n, id); };
            return head + string.Join(", ", parts);
        }
        if (t[i].Is("ALTER") && t[i + 1].Is("COLUMN"))
        {
            string col = Translator.Q(t[i + 2].Ident);
            int k = i + 3;
            string ty = new Parser(t).TypeAt(ref k).Pg;
            string s = $"{head}ALTER COLUMN {col} TYPE {ty} USING {col}::{ty}";
            if (k + 1 < t.Count && t[k].Is("NOT")) s += $", ALTER COLUMN {col} SET NOT NULL";
            else if (k < t.Count && t[k].Is("NULL")) s += $", ALTER COLUMN {col} DROP NOT NULL";
            return s;
        }
        if (t[i].Is("DROP"))
        {
            string kind = t[i + 1].Is("CONSTRAINT") ? "CONSTRAINT " : "COLUMN ";
            int from = t[i + 1].Is("CONSTRAINT") || t[i + 1].Is("COLUMN") ? i + 2 : i + 1;
            return head + string.Join(", ", Translator.Split(t, from, t.Count).Select(x => "DROP " + kind + Translator.Q(x[^1].Ident)));
        }
        return head + tr.Tr(t.Skip(i).ToList());
    }

    string Drop(List<Tok> t, Translator tr, out Action after)
    {
        after = null;
        string what = t[1].U;
        int from = t.Count > 3 && t[2].Is("IF") && t[3].Is("EXISTS") ? 4 : 2;
        var names = Translator.Split(t, from, t.Count).Select(x => x[^1].Ident).ToList();
        if (what is "PROC" or "PROCEDURE")
        {
            after = () => { foreach (var n in names) if (from == 2 || cat.GetProc(n) != null) cat.DropProc(pg, n); };
            return null;
        }
        if (what is "TABLE" or "VIEW") after = () => { foreach (var n in names) cat.DropTable(pg, n); };
        if (what == "INDEX") return "DROP INDEX " + Translator.Q(from + 1 < t.Count && t[from + 1].K == TK.Dot ? t[from + 2].Ident : t[from].Ident);
        return tr.Tr(t);
    }
}
