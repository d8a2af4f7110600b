// A stand-in for Microsoft SQL Server, for running and testing the program where no SQL Server can
// be had; it is not part of the program. This file keeps each database as a SQLite file and runs
// on it the T-SQL that the program sends: the catalog views (sys.objects, sys.columns, sys.types,
// sys.sql_modules, sys.identity_columns; sys.databases and sys.master_files of the server) are
// tables, and what SQLite lacks (N'' strings, IDENTITY, dbo., [Db].dbo.[T], CREATE DATABASE and
// TYPE) is translated here. Procedures, functions and triggers are kept as text and not run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

/// <summary>
/// Each Session holds one SQLite connection to its current database file, opened by Use, with the
/// server file attached as srv; Start must run before Use or Execute, since it sets the folder and
/// server file they rely on. Execute takes the shared lock, strips comments and sends a module
/// definition to Module, or splits the rest on semicolons for Run. Run sends the statements it
/// recognises to their own handlers and passes the rest through Translate to Select. A SqlError or
/// SqliteException becomes a Result with Error set, and databases attached for [Db].dbo names are
/// detached again afterwards.
/// </summary>
class SqlError : Exception { public SqlError(string Message) : base(Message) { } }

/// <summary>What one statement gives back.</summary>
class Result
{
    public List<string> Names;      // null where the statement returns no rows
    public List<int> Kinds;         // per column: 0 bigint, 1 float, 2 nvarchar
    public List<object[]> Rows;
    public int Count = -1;          // rows affected, -1 where none are counted
    public string Error, NewDb;
}

class Session
{
    public string Db, LoginDb = "master", IdentityInsert = "";
    public SqliteConnection Conn;
    public List<string> Attached = new List<string>();
}

static class Engine
{
    const string ID = @"(?:\[[^\]]+\]|[A-Za-z_#@][\w@#$]*)";
    const string SizePattern = @"(?:\(\s*(?<a>max|\d+)\s*(?:,\s*(?<b>\d+)\s*)?\))?";
    const StringComparison NoCase = StringComparison.OrdinalIgnoreCase;
    static readonly Regex Names = new Regex(("(?:(?<db>~)\\s*\\.\\s*)?(?<sch>\\[?\\b(?:dbo|sys)\\b\\]?)\\s*\\.\\s*(?<n>~)|(?<db>~)\\s*\\.\\s*\\.\\s*(?<n>~)").Replace("~", ID), RegexOptions.IgnoreCase);
    const string Catalog = @"
CREATE TABLE sys_objects (name TEXT COLLATE NOCASE, object_id INTEGER, schema_id INTEGER DEFAULT 1, parent_object_id INTEGER, type TEXT, type_desc TEXT, create_date TEXT, modify_date TEXT, is_ms_shipped INTEGER DEFAULT 0);
CREATE TABLE sys_sql_modules (object_id INTEGER, definition TEXT);
CREATE TABLE sys_columns (object_id INTEGER, name TEXT COLLATE NOCASE, column_id INTEGER, system_type_id INTEGER, user_type_id INTEGER, max_length INTEGER, precision INTEGER, scale INTEGER, is_nullable INTEGER, is_identity INTEGER);
CREATE TABLE sys_identity_columns (object_id INTEGER, name TEXT COLLATE NOCASE, column_id INTEGER, seed_value INTEGER, increment_value INTEGER);
CREATE TABLE sys_types (name TEXT COLLATE NOCASE, system_type_id INTEGER, user_type_id INTEGER, schema_id INTEGER DEFAULT 4, max_length INTEGER, precision INTEGER, scale INTEGER, is_nullable INTEGER DEFAULT 1, is_user_defined INTEGER DEFAULT 0);
INSERT INTO sys_types (name, system_type_id, user_type_id, max_length, precision, scale) VALUES
('image',34,34,16,0,0), ('text',35,35,16,0,0), ('uniqueidentifier',36,36,16,0,0), ('date',40,40,3,10,0), ('time',41,41,5,16,7),
('datetime2',42,42,8,27,7), ('datetimeoffset',43,43,10,34,7), ('tinyint',48,48,1,3,0), ('smallint',52,52,2,5,0), ('int',56,56,4,10,0),
('smalldatetime',58,58,4,16,0), ('real',59,59,4,24,0), ('money',60,60,8,19,4), ('datetime',61,61,8,23,3), ('float',62,62,8,53,0),
('ntext',99,99,16,0,0), ('bit',104,104,1,1,0), ('decimal',106,106,17,38,38), ('numeric',108,108,17,38,38), ('smallmoney',122,122,4,10,4),
('bigint',127,127,8,19,0), ('varbinary',165,165,8000,0,0), ('varchar',167,167,8000,0,0), ('binary',173,173,8000,0,0), ('char',175,175,8000,0,0),
('nvarchar',231,231,8000,0,0), ('nchar',239,239,8000,0,0), ('xml',241,241,-1,0,0), ('sysname',231,256,256,0,0);";

    static readonly Dictionary<string, string> Databases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    static readonly object Lock = new object();
    static string DataDir, ServerFile;
    static SqliteConnection Server;
    static long NextObjectId = 1000;

    /// <summary>A new, empty server in a folder of its own: master, tempdb, model and msdb.</summary>
    public static void Start()
    {
        DataDir = Directory.CreateTempSubdirectory("sqlstandin").FullName;
        ServerFile = Path.Combine(DataDir, "server.db");
        Server = new SqliteConnection("Data Source=" + ServerFile);
        Server.Open();
        Exec(Server, "CREATE TABLE sys_databases (name TEXT COLLATE NOCASE, database_id INTEGER); CREATE TABLE sys_master_files (database_id INTEGER, file_id INTEGER, physical_name TEXT)");
        foreach (string Db in new[] { "master", "tempdb", "model", "msdb" }) CreateDatabase(Db, new List<string>());
    }

    /// <summary>Makes the session's current database Db, as a sign-in or USE does.</summary>
    public static void Use(Session s, string Db)
    {
        lock (Lock)
        {
            if (!Databases.TryGetValue(Db, out string File)) throw new SqlError("Database '" + Db + "' does not exist. Make sure that the name is entered correctly.");
            s.Conn?.Dispose();
            SqliteConnection Conn = s.Conn = new SqliteConnection("Data Source=" + File + ";Pooling=False");
            Conn.Open();
            Exec(Conn, "ATTACH DATABASE $p0 AS srv", ServerFile);
            Conn.CreateFunction("object_name", (long Id) => Scalar(Conn, "SELECT name FROM sys_objects WHERE object_id = $p0", Id));
            s.Db = Databases.Keys.First(k => k.Equals(Db, NoCase));
            s.IdentityInsert = "";
            s.Attached.Clear();
        }
    }

    /// <summary>
    /// Runs one batch: a CREATE or ALTER of a module is the whole batch, anything else is split
    /// into statements on ';'. The first error ends the batch.
    /// </summary>
    public static List<Result> Execute(Session s, string Batch, Dictionary<string, object> Parameters)
    {
        List<Result> Results = new List<Result>();
        lock (Lock)
        {
            try
            {
                string Bare = Regex.Replace(Batch, @"'(?:[^']|'')*'|/\*[\s\S]*?\*/|--[^\n]*", m => m.Value[0] == '\'' ? m.Value : " ").Trim();
                if (Match(Bare, @"^(CREATE|ALTER)\s+(PROC|PROCEDURE|FUNCTION|VIEW|TRIGGER)\s").Success) Results.Add(Module(s, Bare, Batch));
                else foreach (string Statement in Split(Bare, ';')) Results.Add(Run(s, Statement, Parameters));
            }
            catch (Exception e) when (e is SqlError || e is SqliteException)
            {
                Results.Add(new Result { Error = e.Message });
            }
            finally
            {
                foreach (string Db in s.Attached) Exec(s.Conn, "DETACH DATABASE \"" + Db + "\"");
                s.Attached.Clear();
            }
        }
        return Results;
    }

    static Result Run(Session s, string St, Dictionary<string, object> Parameters)
    {
        Match m;
        if ((m = Match(St, @"^SET\s+IDENTITY_INSERT\s+(?:~\s*\.\s*)*(?<n>~)\s+(?<on>ON|OFF)$")).Success)
        {
            string T = Name(m, "n");
            if (IdentityColumn(s, T) == null) throw new SqlError("Table '" + T + "' does not have the identity property. Cannot perform SET operation.");
            s.IdentityInsert = m.Groups["on"].Value.ToUpper() == "ON" ? T : "";
            return new Result();
        }
        // Any other SET option is accepted and has no effect in this stub, unlike SQL Server,
        // which applies it.
        if (Match(St, @"^SET\s").Success) return new Result();
        if ((m = Match(St, @"^USE\s+(?<n>~)$")).Success)
        {
            Use(s, Name(m, "n"));
            return new Result { NewDb = s.Db };
        }
        if ((m = Match(St, @"^CREATE\s+DATABASE\s+(?<n>~)")).Success)
        {
            // Only the FILENAME paths are recorded in sys_master_files, and no file is created at
            // them, unlike SQL Server, which creates the data and log files there; the database
            // itself is a numbered SQLite file in the temp folder.
            CreateDatabase(Name(m, "n"), Regex.Matches(St, @"FILENAME\s*=\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase).Select(f => f.Groups[1].Value.Replace("''", "'")).ToList());
            return new Result();
        }
        if ((m = Match(St, @"^ALTER\s+DATABASE\s+(?<n>~)")).Success)
        {
            // ALTER DATABASE only checks that the database exists and changes nothing, unlike SQL
            // Server, which applies the change.
            if (!Databases.ContainsKey(Name(m, "n"))) throw new SqlError("Database '" + Name(m, "n") + "' does not exist.");
            return new Result();
        }
        if ((m = Match(St, @"^CREATE\s+TYPE\s*(?:~\s*\.\s*)*(?<n>~)\s*FROM\s*(?<t>~)\s*" + SizePattern + @"(?<nn>\s+NOT\s+NULL)?")).Success) return CreateType(s, m);
        if ((m = Match(St, @"^CREATE\s+TABLE\s+(?:~\s*\.\s*)*(?<n>~)\s*\((?<body>[\s\S]*)\)[^)]*$")).Success) return CreateTable(s, Name(m, "n"), m.Groups["body"].Value);
        if ((m = Match(St, @"^INSERT\s+(?:INTO\s+)?(?:\[?dbo\]?\s*\.\s*)?(?<n>~)\s*(?:\((?<cols>[^)]*)\))?\s*(?<rest>(?:SELECT|VALUES)\b[\s\S]*)$")).Success)
            St = Insert(s, Name(m, "n"), m.Groups["cols"], m.Groups["rest"].Value, St);
        return Select(s, Translate(s, St), Parameters);
    }

    /// <summary>
    /// An INSERT into a table with an identity column follows SQL Server's rules: an explicit
    /// value needs IDENTITY_INSERT ON and a column list, and without a list the identity column
    /// is left out and numbered.
    /// </summary>
    static string Insert(Session s, string T, Group Columns, string Rest, string St)
    {
        string Id = IdentityColumn(s, T);
        if (Id == null) return St;
        bool On = s.IdentityInsert.Equals(T, NoCase);
        if (Columns.Success)
        {
            if (!On && Columns.Value.Split(',').Any(c => c.Trim().Trim('[', ']').Equals(Id, NoCase)))
                throw new SqlError("Cannot insert explicit value for identity column in table '" + T + "' when IDENTITY_INSERT is set to OFF.");
            return St;
        }
        if (On) throw new SqlError("An explicit value for the identity column in table '" + T + "' can only be specified when a column list is used and IDENTITY_INSERT is ON.");
        List<string> Others = new List<string>();
        using (SqliteDataReader R = Command(s.Conn, "SELECT c.name FROM sys_columns c JOIN sys_objects o ON o.object_id = c.object_id WHERE o.name = $p0 AND o.type = 'U' AND c.is_identity = 0 ORDER BY c.column_id", T).ExecuteReader())
            while (R.Read()) Others.Add(R.GetString(0));
        return "INSERT INTO [" + T + "] ([" + string.Join("],[", Others) + "]) " + Rest;
    }

    static string IdentityColumn(Session s, string T)
    {
        return (string)Scalar(s.Conn, "SELECT c.name FROM sys_columns c JOIN sys_objects o ON o.object_id = c.object_id WHERE o.name = $p0 AND o.type = 'U' AND c.is_identity = 1", T);
    }

    /// <summary>
    /// Rewrites names for SQLite outside string literals: dbo.T and [Db].dbo.[T] (the other
    /// database attached), sys.X to the catalog table sys_X, and N'' to ''.
    /// </summary>
    static string Translate(Session s, string Sql)
    {
        string[] Parts = Regex.Split(Sql, @"('(?:[^']|'')*')");
        for (int i = 0; i < Parts.Length; i += 2)
        {
            Parts[i] = Names.Replace(Parts[i], m =>
            {
                string Db = m.Groups["db"].Success ? Attach(s, Name(m, "db")) + "." : "", N = Name(m, "n");
                if (!Name(m, "sch").Equals("sys", NoCase)) return Db + "[" + N + "]";
                return N.Equals("databases", NoCase) || N.Equals("master_files", NoCase) ? "srv.sys_" + N : Db + "sys_" + N;
            });
            if (i + 1 < Parts.Length) Parts[i] = Regex.Replace(Parts[i], @"(?<![\w\]])N$", "", RegexOptions.IgnoreCase);
        }
        return string.Concat(Parts);
    }

    static string Attach(Session s, string Db)
    {
        if (Db.Equals(s.Db, NoCase)) return "main";
        if (!Databases.TryGetValue(Db, out string File)) throw new SqlError("Database '" + Db + "' does not exist. Make sure that the name is entered correctly.");
        string Alias = Db.ToLower();
        if (!s.Attached.Contains(Alias))
        {
            Exec(s.Conn, "ATTACH DATABASE $p0 AS \"" + Alias + "\"", File);
            s.Attached.Add(Alias);
        }
        return "\"" + Alias + "\"";
    }

    static Result Select(Session s, string Sql, Dictionary<string, object> Parameters)
    {
        using SqliteCommand Cmd = Command(s.Conn, Sql);
        foreach (KeyValuePair<string, object> p in Parameters)
            if (Sql.Contains(p.Key, NoCase)) Cmd.Parameters.AddWithValue(p.Key, p.Value);
        using SqliteDataReader R = Cmd.ExecuteReader();
        if (R.FieldCount == 0) return new Result { Count = R.RecordsAffected };
        Result Res = new Result { Names = new List<string>(), Kinds = new List<int>(), Rows = new List<object[]>() };
        while (R.Read())
        {
            object[] Row = new object[R.FieldCount];
            R.GetValues(Row);
            Res.Rows.Add(Row);
        }
        for (int i = 0; i < R.FieldCount; i++)
        {
            List<object> Values = Res.Rows.Select(r => r[i]).Where(v => !(v is DBNull)).ToList();
            Res.Names.Add(R.GetName(i));
            // Column types come from the values returned, not from declarations: a column with no
            // rows, or only NULLs, is reported as kind 2 (nvarchar), where SQL Server reports its
            // declared type.
            Res.Kinds.Add(Values.Count == 0 || Values.Any(v => !(v is long || v is double)) ? 2 : Values.All(v => v is long) ? 0 : 1);
        }
        return Res;
    }

    static void CreateDatabase(string Db, List<string> Files)
    {
        if (Databases.ContainsKey(Db)) throw new SqlError("Database '" + Db + "' already exists. Choose a different database name.");
        string File = Path.Combine(DataDir, Databases.Count + ".db");
        using (SqliteConnection c = new SqliteConnection("Data Source=" + File))
        {
            c.Open();
            Exec(c, Catalog);
        }
        Databases[Db] = File;
        if (Files.Count == 0) Files = new List<string> { Path.Combine(DataDir, Db + ".mdf"), Path.Combine(DataDir, Db + "_log.ldf") };
        Exec(Server, "INSERT INTO sys_databases VALUES ($p0, $p1)", Db, Databases.Count);
        for (int i = 0; i < Files.Count; i++) Exec(Server, "INSERT INTO sys_master_files VALUES ($p0, $p1, $p2)", Databases.Count, i + 1, Files[i]);
    }

    static Result CreateType(Session s, Match m)
    {
        string N = Name(m, "n");
        if (Scalar(s.Conn, "SELECT 1 FROM sys_types WHERE name = $p0", N) != null) throw new SqlError("The type '" + N + "' already exists, or you do not have permission to create it.");
        object[] Base = Type(s, Name(m, "t"), 1);
        int[] Size = Sizes(Base, m);
        Exec(s.Conn, "INSERT INTO sys_types SELECT $p0, $p1, MAX(MAX(user_type_id) + 1, 257), 1, $p2, $p3, $p4, $p5, 1 FROM sys_types",
            N, Base[1], Size[0], Size[1], Size[2], m.Groups["nn"].Success ? 0 : 1);
        return new Result();
    }

    /// <summary>
    /// A table: each column's type must be a system type or a user type of the database. The
    /// catalog keeps the T-SQL types; SQLite gets their affinity, an identity column as its rowid.
    /// </summary>
    static Result CreateTable(Session s, string T, string Body)
    {
        if (Scalar(s.Conn, "SELECT 1 FROM sys_objects WHERE name = $p0", T) != null) throw new SqlError("There is already an object named '" + T + "' in the database.");
        List<string> Definitions = new List<string>();
        List<object[]> Columns = new List<object[]>();
        foreach (string Definition in Split(Body, ','))
        {
            Match c = Match(Definition, @"^(?<c>~)\s+(?:~\s*\.\s*)?(?<t>~)\s*" + SizePattern + @"(?<rest>[\s\S]*)$");
            // Table-level PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK, CONSTRAINT and INDEX entries
            // are dropped, and in a column definition only IDENTITY and NOT NULL are read, so
            // defaults and keys are not enforced here, unlike SQL Server.
            if (!c.Success || Match(Definition, @"^(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK|INDEX)\b").Success) continue;
            object[] Ty = Type(s, Name(c, "t"), Columns.Count + 1);
            int[] Size = Sizes(Ty, c);
            Match Identity = Match(c.Groups["rest"].Value, @"\bIDENTITY\b\s*(?:\(\s*(?<seed>-?\d+)\s*,\s*(?<inc>-?\d+)\s*\))?");
            bool NotNull = Identity.Success || Match(c.Groups["rest"].Value, @"\bNOT\s+NULL\b").Success;
            string Base = Convert.ToInt32(Ty[6]) == 1 ? (string)Scalar(s.Conn, "SELECT name FROM sys_types WHERE user_type_id = $p0", Ty[1]) : (string)Ty[0];
            // An identity column becomes SQLite's rowid, which gives a new row one more than the
            // highest existing value, so the seed and increment kept in sys_identity_columns are
            // not applied, unlike SQL Server; declared lengths are not enforced either, so a
            // varchar(10) column takes longer text where SQL Server raises a truncation error.
            Definitions.Add("[" + Name(c, "c") + "] " + (Identity.Success ? "INTEGER PRIMARY KEY" : Affinity(Base)) + (NotNull ? " NOT NULL" : ""));
            Columns.Add(new object[] { Name(c, "c"), Columns.Count + 1, Ty[1], Ty[2], Size[0], Size[1], Size[2], NotNull ? 0 : 1, Identity.Success ? 1 : 0,
                Identity.Groups["seed"].Success ? Identity.Groups["seed"].Value : "1", Identity.Groups["inc"].Success ? Identity.Groups["inc"].Value : "1" });
        }
        Exec(s.Conn, "CREATE TABLE [" + T + "] (" + string.Join(", ", Definitions) + ")");
        long Id = NewObject(s, T, "U", "USER_TABLE", 0);
        foreach (object[] c in Columns)
        {
            Exec(s.Conn, "INSERT INTO sys_columns VALUES ($p0, $p1, $p2, $p3, $p4, $p5, $p6, $p7, $p8, $p9)", Id, c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8]);
            if ((int)c[8] == 1) Exec(s.Conn, "INSERT INTO sys_identity_columns VALUES ($p0, $p1, $p2, CAST($p3 AS INTEGER), CAST($p4 AS INTEGER))", Id, c[0], c[1], c[9], c[10]);
        }
        return new Result();
    }

    /// <summary>
    /// CREATE or ALTER of a procedure, function, view or trigger: kept as its text (ALTER stored
    /// as CREATE, as SQL Server keeps it). A view is also made in SQLite, so it must be valid; a
    /// trigger's table must exist.
    /// </summary>
    static Result Module(Session s, string Bare, string Batch)
    {
        Match m = Match(Bare, @"^(?<verb>CREATE|ALTER)\s+(?<kind>PROC|PROCEDURE|FUNCTION|VIEW|TRIGGER)\s+(?:~\s*\.\s*)*(?<n>~)(?<rest>[\s\S]*)$");
        string N = Name(m, "n"), Kind = m.Groups["kind"].Value.ToUpper(), Rest = m.Groups["rest"].Value, Type = "P", Description = "SQL_STORED_PROCEDURE";
        bool Create = m.Groups["verb"].Value.ToUpper() == "CREATE";
        object Id = Scalar(s.Conn, "SELECT object_id FROM sys_objects WHERE name = $p0", N), Parent = 0;
        if (Create && Id != null) throw new SqlError("There is already an object named '" + N + "' in the database.");
        if (!Create && Id == null) throw new SqlError("Cannot alter '" + N + "' because it does not exist.");
        if (Kind == "FUNCTION")
        {
            Type = Match(Rest, @"\bRETURNS\s+TABLE\b").Success ? "IF" : Match(Rest, @"\bRETURNS\s+@\w+\s+TABLE\b").Success ? "TF" : "FN";
            Description = Type == "IF" ? "SQL_INLINE_TABLE_VALUED_FUNCTION" : Type == "TF" ? "SQL_TABLE_VALUED_FUNCTION" : "SQL_SCALAR_FUNCTION";
        }
        if (Kind == "TRIGGER")
        {
            Type = "TR";
            Description = "SQL_TRIGGER";
            string Table = Name(Match(Rest, @"^\s*ON\s+(?:~\s*\.\s*)*(?<n>~)"), "n");
            Parent = Scalar(s.Conn, "SELECT object_id FROM sys_objects WHERE name = $p0 AND type IN ('U', 'V')", Table)
                ?? throw new SqlError("Cannot find the object \"" + Table + "\" because it does not exist or you do not have permissions.");
        }
        if (Kind == "VIEW")
        {
            Type = "V";
            Description = "VIEW";
            if (!Create) Exec(s.Conn, "DROP VIEW [" + N + "]");
            Exec(s.Conn, "CREATE VIEW [" + N + "] AS " + Translate(s, Match(Rest, @"^\s*(?:WITH\s+\w+(?:\s*,\s*\w+)*\s+)?AS\s+(?<select>[\s\S]*)$").Groups["select"].Value));
            try { Exec(s.Conn, "SELECT * FROM [" + N + "] LIMIT 0"); }
            catch (SqliteException) { Exec(s.Conn, "DROP VIEW [" + N + "]"); throw; }
        }
        string Text = new Regex(@"\bALTER\b", RegexOptions.IgnoreCase).Replace(Batch, "CREATE", 1);
        if (Create) Exec(s.Conn, "INSERT INTO sys_sql_modules VALUES ($p0, $p1)", NewObject(s, N, Type, Description, Parent), Text);
        else
        {
            Exec(s.Conn, "UPDATE sys_objects SET modify_date = $p1 WHERE object_id = $p0", Id, Now());
            Exec(s.Conn, "UPDATE sys_sql_modules SET definition = $p1 WHERE object_id = $p0", Id, Text);
        }
        return new Result();
    }

    static long NewObject(Session s, string N, string Type, string Description, object Parent)
    {
        long Id = ++NextObjectId;
        Exec(s.Conn, "INSERT INTO sys_objects (name, object_id, parent_object_id, type, type_desc, create_date, modify_date) VALUES ($p0, $p1, $p2, $p3, $p4, $p5, $p5)", N, Id, Parent, Type, Description, Now());
        return Id;
    }

    static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"); }

    static object[] Type(Session s, string N, int Column)
    {
        using SqliteDataReader R = Command(s.Conn, "SELECT name, system_type_id, user_type_id, max_length, precision, scale, is_user_defined FROM sys_types WHERE name = $p0", N).ExecuteReader();
        if (!R.Read()) throw new SqlError("Column, parameter, or variable #" + Column + ": Cannot find data type " + N + ".");
        object[] Row = new object[R.FieldCount];
        R.GetValues(Row);
        return Row;
    }

    /// <summary>max_length, precision and scale of a column or user type, from its type and the size written.</summary>
    static int[] Sizes(object[] Ty, Match m)
    {
        int Max = Convert.ToInt32(Ty[3]), Precision = Convert.ToInt32(Ty[4]), Scale = Convert.ToInt32(Ty[5]);
        if (Convert.ToInt32(Ty[6]) == 1) return new[] { Max, Precision, Scale };
        string A = m.Groups["a"].Value.ToLower(), B = m.Groups["b"].Value;
        int a = A == "" ? -2 : A == "max" ? -1 : int.Parse(A);
        switch (((string)Ty[0]).ToLower())
        {
            case "nchar": case "nvarchar": return new[] { a == -2 ? 2 : a == -1 ? -1 : 2 * a, 0, 0 };
            case "char": case "varchar": case "binary": case "varbinary": return new[] { a == -2 ? 1 : a, 0, 0 };
            case "decimal": case "numeric":
                Precision = a < 0 ? 18 : a;
                return new[] { Precision <= 9 ? 5 : Precision <= 19 ? 9 : Precision <= 28 ? 13 : 17, Precision, B == "" ? 0 : int.Parse(B) };
            case "time": case "datetime2": case "datetimeoffset": if (a >= 0) Scale = a; break;
        }
        return new[] { Max, Precision, Scale };
    }

    static string Affinity(string Base)
    {
        Base = Base.ToLower();
        if (Base.Contains("int") || Base == "bit") return "INTEGER";
        if (new[] { "decimal", "numeric", "money", "smallmoney", "float", "real" }.Contains(Base)) return "REAL";
        if (Base.Contains("binary") || Base == "image") return "BLOB";
        return "TEXT COLLATE NOCASE";
    }

    /// <summary>Splits on a separator outside strings, [names] and parentheses.</summary>
    static List<string> Split(string Sql, char Separator)
    {
        List<string> Parts = new List<string> { "" };
        int Depth = 0;
        foreach (Match t in Regex.Matches(Sql, @"'(?:[^']|'')*'|\[[^\]]*\]|[^'\[(),;]+|[\s\S]"))
        {
            Depth += t.Value == "(" ? 1 : t.Value == ")" ? -1 : 0;
            if (t.Value == Separator.ToString() && Depth == 0) Parts.Add(""); else Parts[Parts.Count - 1] += t.Value;
        }
        return Parts.Select(p => p.Trim()).Where(p => p != "").ToList();
    }

    static Match Match(string Text, string Pattern) { return Regex.Match(Text, Pattern.Replace("~", ID), RegexOptions.IgnoreCase); }

    static string Name(Match m, string Group) { return m.Groups[Group].Value.Trim('[', ']'); }

    static SqliteCommand Command(SqliteConnection c, string Sql, params object[] Args)
    {
        SqliteCommand Cmd = c.CreateCommand();
        Cmd.CommandText = Sql;
        for (int i = 0; i < Args.Length; i++) Cmd.Parameters.AddWithValue("$p" + i, Args[i] ?? DBNull.Value);
        return Cmd;
    }

    static void Exec(SqliteConnection c, string Sql, params object[] Args)
    {
        using SqliteCommand Cmd = Command(c, Sql, Args);
        Cmd.ExecuteNonQuery();
    }

    static object Scalar(SqliteConnection c, string Sql, params object[] Args)
    {
        using SqliteCommand Cmd = Command(c, Sql, Args);
        object Value = Cmd.ExecuteScalar();
        return Value is DBNull ? null : Value;
    }
}
