using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ScriptingTool
{
    /// <summary>
    /// Lists a database's objects and scripts them from SQL Server's catalog views, for the copies
    /// that Form1 makes. Where ErrorMsg is true, a failure is also shown in a message box.
    /// </summary>
    public class ScriptingTool
    {
        static readonly Dictionary<string, string[]> TypeCodes = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Function", new[] { "FN", "IF", "TF" } }, { "Table", new[] { "U" } }, { "Trigger", new[] { "TR" } },
            { "View", new[] { "V" } }, { "Stored Procedure", new[] { "P" } }
        };
        static readonly string[] OrderColumns = { "name", "object_id", "create_date", "modify_date" };

        /// <summary>
        /// The user objects of one kind ("Function", "Table", "Trigger", "View" or "Stored
        /// Procedure") in the order asked: column 0 the name, 1 the object id, 5 the type code.
        /// NameFilter is a LIKE pattern; "" lists every name.
        /// </summary>
        public DataTable GetObjectList(string ConnectionString, string ObjectType, string OrderBy, bool ErrorMsg, string NameFilter)
        {
            string[] Types = TypeCodes[ObjectType];
            string Order = OrderColumns.Contains(OrderBy.ToLower()) ? OrderBy.ToLower() : "name";
            string Sql = "SELECT name AS Name, object_id, create_date, modify_date, type_desc, type FROM sys.objects " +
                "WHERE type IN (@Type0, @Type1, @Type2) AND is_ms_shipped = 0 AND (@NameFilter = '' OR name LIKE @NameFilter) " +
                "ORDER BY " + Order + ", object_id";
            return new SqlLibrary.SqlLibrary().GetSqlDataTableNew(ConnectionString, Sql, ErrorMsg,
                new SqlParameter("@Type0", Types[0]), new SqlParameter("@Type1", Types[Math.Min(1, Types.Length - 1)]),
                new SqlParameter("@Type2", Types[Types.Length - 1]), new SqlParameter("@NameFilter", NameFilter));
        }

        /// <summary>
        /// The script that creates the object: the stored definition of a function, view, procedure
        /// or trigger; for a table, a CREATE TABLE built from the catalog in column order (no keys,
        /// indexes or defaults), with IDENTITY where ScriptIdentity asks for it. "" where there is
        /// no script.
        /// </summary>
        public string GetObjectScript(string ConnectionString, string ObjectID, string ObjectName, bool ErrorMsg, bool ScriptIdentity)
        {
            SqlLibrary.SqlLibrary Lib = new SqlLibrary.SqlLibrary();
            DataTable dt = Lib.GetSqlDataTableNew(ConnectionString, "SELECT m.definition, o.type FROM sys.objects o LEFT JOIN sys.sql_modules m ON m.object_id = o.object_id WHERE o.object_id = @ObjectID", ErrorMsg, new SqlParameter("@ObjectID", ObjectID));
            if (dt == null || dt.Rows.Count == 0) return "";
            if (dt.Rows[0][0] != DBNull.Value) return dt.Rows[0][0].ToString();
            if (dt.Rows[0][1].ToString().Trim() != "U") return "";

            DataTable Cols = Lib.GetSqlDataTableNew(ConnectionString, "SELECT c.name, t.name AS type_name, t.is_user_defined, c.max_length, c.precision, c.scale, c.is_nullable, c.is_identity, ic.seed_value, ic.increment_value " +
                "FROM sys.columns c JOIN sys.types t ON t.user_type_id = c.user_type_id LEFT JOIN sys.identity_columns ic ON ic.object_id = c.object_id AND ic.column_id = c.column_id " +
                "WHERE c.object_id = @ObjectID ORDER BY c.column_id", ErrorMsg, new SqlParameter("@ObjectID", ObjectID));
            if (Cols == null) return "";
            List<string> Lines = new List<string>();
            foreach (DataRow dr in Cols.Rows)
            {
                string TypeName = dr["type_name"].ToString();
                string Line = "\t" + Bracket(dr["name"].ToString()) + " " + (Convert.ToBoolean(dr["is_user_defined"]) ? "[dbo]." + Bracket(TypeName)
                    : Bracket(TypeName) + TypeSize(TypeName, Convert.ToInt32(dr["max_length"]), Convert.ToInt32(dr["precision"]), Convert.ToInt32(dr["scale"])));
                if (ScriptIdentity && Convert.ToBoolean(dr["is_identity"])) Line += " IDENTITY(" + dr["seed_value"] + "," + dr["increment_value"] + ")";
                Lines.Add(Line + (Convert.ToBoolean(dr["is_nullable"]) ? " NULL" : " NOT NULL"));
            }
            return "CREATE TABLE [dbo]." + Bracket(ObjectName) + "(\n" + string.Join(",\n", Lines) + "\n)";
        }

        /// <summary>
        /// The length, precision or scale that a system type is written with, as "(50)",
        /// "(max)" or "(15, 2)"; "" for types written without one.
        /// </summary>
        static string TypeSize(string TypeName, int MaxLength, int Precision, int Scale)
        {
            switch (TypeName.ToLower())
            {
                case "nchar":
                case "nvarchar": return "(" + (MaxLength == -1 ? "max" : (MaxLength / 2).ToString()) + ")";
                case "char":
                case "varchar":
                case "binary":
                case "varbinary": return "(" + (MaxLength == -1 ? "max" : MaxLength.ToString()) + ")";
                case "decimal":
                case "numeric": return "(" + Precision + ", " + Scale + ")";
                case "time":
                case "datetime2":
                case "datetimeoffset": return "(" + Scale + ")";
            }
            return "";
        }

        static string Bracket(string Name)
        {
            return "[" + Name.Replace("]", "]]") + "]";
        }
    }
}
