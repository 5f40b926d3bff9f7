// STAND-IN FOR SQL SERVER. SQL Server cannot be had on this machine, so this small program takes its place for
// the site and the tests: it speaks TDS 7.4 on 127.0.0.1 to System.Data.SqlClient (login, SQL batches, RPC
// calls of stored procedures and sp_executesql, output parameters, errors) and runs every statement on a local
// PostgreSQL through Npgsql, translating the T-SQL that the code and the schema use. Stored procedures are kept
// as T-SQL and interpreted statement by statement. It is not SQL Server and does no more than the project needs.
//
//   dotnet SqlServer.dll [--port 14330] [--pg "Host=127.0.0.1;Port=5433;Username=postgres"]
//                        [--database dralevia] [--schema DIR]
// --schema creates the database afresh and runs DIR/*.sql in name order, batches split on GO lines.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn;

sealed class Server
{
    readonly string pgBase;
    public readonly string DefaultDatabase;
    readonly ConcurrentDictionary<string, Catalog> catalogs = new();
    readonly HashSet<string> ready = new();

    public Server(string pg, string db) { pgBase = pg; DefaultDatabase = db; }

    static string Pg(string db) => db.ToLowerInvariant().Replace("\"", "");

    public NpgsqlConnection Open(string db)
    {
        var c = new NpgsqlConnection($"{pgBase};Database={Pg(db)};Timezone={TimeZoneInfo.Local.Id};Search Path=public,pg_catalog");
        c.Open();
        return c;
    }

    public Catalog CatalogOf(string db, NpgsqlConnection c) => catalogs.GetOrAdd(Pg(db), _ => new Catalog(c));

    /// <summary>Creates the database with the stand-in's helpers when it is missing (or always, when fresh).</summary>
    public void Ensure(string db, bool fresh)
    {
        string name = Pg(db);
        lock (ready)
        {
            if (!fresh && ready.Contains(name)) return;
            using var a = new NpgsqlConnection($"{pgBase};Database=postgres;Pooling=false");
            a.Open();
            bool exists = new NpgsqlCommand($"SELECT 1 FROM pg_database WHERE datname = '{name}'", a).ExecuteScalar() != null;
            if (exists && fresh) new NpgsqlCommand($"DROP DATABASE \"{name}\" WITH (FORCE)", a).ExecuteNonQuery();
            if (!exists || fresh)
            {
                new NpgsqlCommand($"CREATE DATABASE \"{name}\" TEMPLATE template0 ENCODING 'UTF8'", a).ExecuteNonQuery();
                using var c = new NpgsqlConnection($"{pgBase};Database={name};Pooling=false;Application Name=tds-init");
                c.Open();
                // The helpers created here differ from SQL Server in places. object_id ignores its
                // second, object-type argument, which SQL Server uses to filter. str pads with
                // lpad, which cuts a number too wide for the length on the right, where SQL
                // Server's STR returns asterisks. patindex matches with ILIKE, so bracketed
                // character sets that SQL Server's PATINDEX understands are taken as literal text.
                // The position it gives is that of the text before the first inner % once the
                // outer % are trimmed, or 1 when that text is not found literally.
                new NpgsqlCommand(Init, c).ExecuteNonQuery();
                catalogs.TryRemove(name, out _);
            }
            ready.Add(name);
        }
    }

    // PostgreSQL side of T-SQL: case-insensitive text (citext), string +, bit compared with numbers and assigned or
    // compared text, a datetime difference (an interval) compared with a number of days, T-SQL's integer sum and avg (public comes before pg_catalog on the search path), the T-SQL functions the code uses, the catalog views that schema scripts query, and the stand-in's own tables.
    const string Init = """
        CREATE EXTENSION citext;
        UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
        CREATE FUNCTION tsql_cat(text, text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 || $2';
        CREATE FUNCTION tsql_cat(citext, citext) RETURNS citext LANGUAGE sql IMMUTABLE STRICT AS 'SELECT ($1::text || $2::text)::citext';
        CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_cat);
        CREATE OPERATOR + (LEFTARG = citext, RIGHTARG = citext, FUNCTION = tsql_cat);
        CREATE FUNCTION tsql_eq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 = ($2 <> 0)';
        CREATE FUNCTION tsql_ne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 <> ($2 <> 0)';
        CREATE FUNCTION tsql_eq(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT ($1 <> 0) = $2';
        CREATE FUNCTION tsql_ne(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT ($1 <> 0) <> $2';
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_eq, COMMUTATOR = =, NEGATOR = <>);
        CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_ne, COMMUTATOR = <>, NEGATOR = =);
        CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_eq, COMMUTATOR = =, NEGATOR = <>);
        CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_ne, COMMUTATOR = <>, NEGATOR = =);
        CREATE FUNCTION tsql_bit(citext) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS
          $$SELECT CASE WHEN btrim($1) ~* '^(true|false)$' THEN btrim($1)::boolean ELSE btrim($1)::numeric <> 0 END$$;
        CREATE CAST (citext AS boolean) WITH FUNCTION tsql_bit AS ASSIGNMENT;
        CREATE FUNCTION tsql_eq(boolean, citext) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 = tsql_bit($2)';
        CREATE FUNCTION tsql_ne(boolean, citext) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1 <> tsql_bit($2)';
        CREATE FUNCTION tsql_eq(citext, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT tsql_bit($1) = $2';
        CREATE FUNCTION tsql_ne(citext, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT tsql_bit($1) <> $2';
        CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = citext, FUNCTION = tsql_eq, COMMUTATOR = =, NEGATOR = <>);
        CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = citext, FUNCTION = tsql_ne, COMMUTATOR = <>, NEGATOR = =);
        CREATE OPERATOR = (LEFTARG = citext, RIGHTARG = boolean, FUNCTION = tsql_eq, COMMUTATOR = =, NEGATOR = <>);
        CREATE OPERATOR <> (LEFTARG = citext, RIGHTARG = boolean, FUNCTION = tsql_ne, COMMUTATOR = <>, NEGATOR = =);
        CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';
        CREATE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$SELECT (now() AT TIME ZONE 'utc')::timestamp(3)$$;
        CREATE FUNCTION tsql_addd(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 + $2 * interval '1 day'$$;
        CREATE FUNCTION tsql_subd(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 - $2 * interval '1 day'$$;
        CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = tsql_addd);
        CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = integer, FUNCTION = tsql_subd);
        CREATE FUNCTION tsql_lt(interval, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS $$SELECT $1 < $2 * interval '1 day'$$;
        CREATE OPERATOR < (LEFTARG = interval, RIGHTARG = integer, FUNCTION = tsql_lt);
        CREATE AGGREGATE sum(integer) (SFUNC = int4pl, STYPE = integer);
        CREATE FUNCTION tsql_sum2(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE coalesce($1, 0) + $2 END';
        CREATE AGGREGATE sum(smallint) (SFUNC = tsql_sum2, STYPE = integer);
        CREATE AGGREGATE sum(bigint) (SFUNC = int8pl, STYPE = bigint);
        CREATE FUNCTION tsql_avg(bigint[]) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT ($1[2] / nullif($1[1], 0))::integer';
        CREATE AGGREGATE avg(integer) (SFUNC = int4_avg_accum, STYPE = bigint[], FINALFUNC = tsql_avg, INITCOND = '{0,0}');
        CREATE FUNCTION str(double precision, integer DEFAULT 10, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS
          'SELECT lpad(round($1::numeric, $3)::text, $2)';
        CREATE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT char_length(rtrim($1))';
        CREATE FUNCTION charindex(text, text, integer DEFAULT 1) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT CASE WHEN $3 <= 1
          THEN strpos(lower($2), lower($1)) ELSE coalesce(nullif(strpos(lower(substr($2, $3)), lower($1)), 0) + $3 - 1, 0) END$$;
        CREATE FUNCTION patindex(text, text) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT CASE WHEN $2 ILIKE $1
          THEN greatest(strpos(lower($2), lower(split_part(trim(both '%' from $1), '%', 1))), 1) ELSE 0 END$$;
        CREATE FUNCTION tsql_unit(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT CASE lower($1) WHEN 'yy' THEN 'year'
          WHEN 'yyyy' THEN 'year' WHEN 'q' THEN 'quarter' WHEN 'qq' THEN 'quarter' WHEN 'm' THEN 'month' WHEN 'mm' THEN 'month'
          WHEN 'dy' THEN 'doy' WHEN 'y' THEN 'doy' WHEN 'dayofyear' THEN 'doy' WHEN 'd' THEN 'day' WHEN 'dd' THEN 'day'
          WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'dw' THEN 'dow' WHEN 'weekday' THEN 'dow' WHEN 'hh' THEN 'hour'
          WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'ss' THEN 'second' WHEN 's' THEN 'second'
          WHEN 'ms' THEN 'millisecond' ELSE lower($1) END$$;
        CREATE FUNCTION dateadd(text, double precision, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$SELECT $3 +
          CASE tsql_unit($1) WHEN 'quarter' THEN trunc($2) * 3 * interval '1 month' WHEN 'doy' THEN trunc($2) * interval '1 day'
          WHEN 'dow' THEN trunc($2) * interval '1 day' ELSE trunc($2) * ('1 ' || tsql_unit($1))::interval END$$;
        CREATE FUNCTION datediff(text, timestamp, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT (CASE tsql_unit($1)
          WHEN 'year' THEN date_part('year', $3) - date_part('year', $2)
          WHEN 'quarter' THEN (date_part('year', $3) - date_part('year', $2)) * 4 + date_part('quarter', $3) - date_part('quarter', $2)
          WHEN 'month' THEN (date_part('year', $3) - date_part('year', $2)) * 12 + date_part('month', $3) - date_part('month', $2)
          WHEN 'week' THEN (date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7
          WHEN 'hour' THEN date_part('epoch', date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600
          WHEN 'minute' THEN date_part('epoch', date_trunc('minute', $3) - date_trunc('minute', $2)) / 60
          WHEN 'second' THEN date_part('epoch', date_trunc('second', $3) - date_trunc('second', $2))
          WHEN 'millisecond' THEN date_part('epoch', $3 - $2) * 1000
          ELSE $3::date - $2::date END)::int$$;
        CREATE FUNCTION datepart(text, timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT CASE tsql_unit($1)
          WHEN 'dow' THEN date_part('dow', $2)::int + 1 ELSE date_part(tsql_unit($1), $2)::int END$$;
        CREATE FUNCTION year(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT date_part('year', $1)::int$$;
        CREATE FUNCTION month(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT date_part('month', $1)::int$$;
        CREATE FUNCTION day(timestamp) RETURNS int LANGUAGE sql IMMUTABLE AS $$SELECT date_part('day', $1)::int$$;
        CREATE TABLE tds_procs (id serial, name citext PRIMARY KEY, src text NOT NULL);
        CREATE TABLE tds_cols (tbl text, col text, name text NOT NULL, ident boolean NOT NULL, PRIMARY KEY (tbl, col));
        CREATE VIEW sysobjects AS
          SELECT c.relname::citext AS name, c.oid::int AS id, (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::citext AS xtype
          FROM pg_class c WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND c.relname NOT LIKE 'tds\_%'
          UNION ALL SELECT name, -id, 'P' FROM tds_procs;
        CREATE SCHEMA sys;
        CREATE VIEW sys.objects AS SELECT name, id AS object_id, xtype AS type FROM sysobjects;
        CREATE VIEW sys.tables AS SELECT name, id AS object_id FROM sysobjects WHERE xtype = 'U';
        CREATE VIEW sys.views AS SELECT name, id AS object_id FROM sysobjects WHERE xtype = 'V';
        CREATE VIEW sys.procedures AS SELECT name, id AS object_id FROM sysobjects WHERE xtype = 'P';
        CREATE FUNCTION object_id(text, text DEFAULT NULL) RETURNS int LANGUAGE sql STABLE AS
          $$SELECT id FROM sysobjects WHERE name = regexp_replace($1, '^(.*[.])?\[?([^].]*)\]?$', '\2')::citext$$;
        CREATE FUNCTION objectproperty(int, text) RETURNS int LANGUAGE sql STABLE AS $$SELECT CASE lower($2)
          WHEN 'isprocedure' THEN (xtype = 'P')::int WHEN 'isusertable' THEN (xtype = 'U')::int WHEN 'isview' THEN (xtype = 'V')::int
          ELSE 0 END FROM sysobjects WHERE id = $1$$;
        CREATE SCHEMA tsql_info;
        CREATE VIEW tsql_info.tables AS SELECT current_database()::citext AS table_catalog, 'dbo'::citext AS table_schema,
          name AS table_name, (CASE xtype WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END)::citext AS table_type FROM sysobjects WHERE xtype <> 'P';
        CREATE VIEW tsql_info.columns AS SELECT 'dbo'::citext AS table_schema, c.relname::citext AS table_name,
          a.attname::citext AS column_name, a.attnum::int AS ordinal_position FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid
          WHERE c.relnamespace = 'public'::regnamespace AND c.relkind IN ('r', 'v') AND a.attnum > 0 AND NOT a.attisdropped;
        CREATE VIEW tsql_info.routines AS SELECT name AS routine_name, 'dbo'::citext AS routine_schema, 'PROCEDURE'::citext AS routine_type FROM tds_procs;
        """;
}

static class Program
{
    static int Main(string[] args)
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("TDS_PORT") ?? "14330");
        string pg = $"Host=127.0.0.1;Port={Environment.GetEnvironmentVariable("PG_PORT") ?? "5433"};Username=postgres";
        string db = "dralevia", schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--pg": pg = args[i + 1]; break;
                case "--database": db = args[i + 1]; break;
                case "--schema": schema = args[i + 1]; break;
            }
        var srv = new Server(pg, db);
        if (schema != null && !Load(srv, db, schema)) return 1;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port} (database {db})");
        while (true)
        {
            var c = listener.AcceptTcpClient();
            new Thread(() => new TdsConnection(c, srv).Run()) { IsBackground = true }.Start();
        }
    }

    static bool Load(Server srv, string db, string dir)
    {
        srv.Ensure(db, true);
        var tw = new TokenWriter();
        using var s = new Session(srv, db, tw);
        foreach (var f in (Directory.Exists(dir) ? Directory.GetFiles(dir, "*.sql") : []).OrderBy(x => x, StringComparer.Ordinal))
        {
            int line = 1;
            foreach (var b in Regex.Split(File.ReadAllText(f), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var err = string.IsNullOrWhiteSpace(b) ? null : s.Load(b);
                tw.Take();
                if (err != null) { Console.Error.WriteLine($"{Path.GetFileName(f)}, batch at line {line}: {err}"); return false; }
                line += b.Count(ch => ch == '\n');
            }
        }
        s.Resync();
        Console.WriteLine($"schema loaded from {dir}");
        return true;
    }
}
