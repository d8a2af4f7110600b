using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace CloneDatabase.Tests
{
    /// <summary>The rules of SqlLibrary and ScriptingTool that the jobs rest on.</summary>
    [Collection("StandIn")]
    public class LibraryTests
    {
        readonly SqlLibrary.SqlLibrary Lib = new SqlLibrary.SqlLibrary();
        readonly ScriptingTool.ScriptingTool Tool = new ScriptingTool.ScriptingTool();

        /// <summary>
        /// Creates an empty database through master, then runs the script in it, split on a newline
        /// followed by Go. ExecuteSql gives 0 on a failure, so either step failing stops the test.
        /// Returns the new database's connection string.
        /// </summary>
        string NewDatabase(string Name, string Script)
        {
            Assert.NotEqual(0, Lib.ExecuteSql(StandIn.Master, "CREATE DATABASE [" + Name + "]", "Go", false));
            Assert.NotEqual(0, Lib.ExecuteSql(StandIn.Connection(Name), Script, "\nGo", false));
            return StandIn.Connection(Name);
        }

        [Fact]
        public void ExecuteSqlSplitsBatchesAndReturnsTheRowsOfTheLastOrZeroOnAFailure()
        {
            string Db = NewDatabase("SplitRules", "CREATE TABLE [T]([A] [int] NOT NULL)");
            // "NONE" and empty pieces are not sent; the separator matches in any case.
            Assert.Equal(2, Lib.ExecuteSql(Db, "INSERT INTO T VALUES (1)GoNONEgo\nGoINSERT INTO T VALUES (2), (3)Go", "Go", false));
            Assert.Equal("3", Lib.GetRecordValue(Db, "SELECT COUNT(*) FROM T", "x", false));
            // The failing second batch gives 0 and stops the rest: the first insert stays, making
            // 4 rows, and the third batch never runs.
            Assert.Equal(0, Lib.ExecuteSql(Db, "INSERT INTO T VALUES (4)\nGo\nINSERT INTO Missing VALUES (1)\nGo\nINSERT INTO T VALUES (5)", "\nGo", false));
            Assert.Equal("4", Lib.GetRecordValue(Db, "SELECT COUNT(*) FROM T", "x", false));
            Assert.Equal(1, Lib.ExecuteSql(Db, "UPDATE T SET A = 0 WHERE A = 4", "Go", false));
        }

        [Fact]
        public void GetRecordValueGivesTheDefaultForNoRowANullOrAnError()
        {
            string Db = StandIn.Connection("Acme2223");
            Assert.Equal("Acme", Lib.GetRecordValue(Db, "SELECT Company_Name FROM Sys_Company_Info", "x", false));
            Assert.Equal("x", Lib.GetRecordValue(Db, "SELECT Company_Name FROM Sys_Company_Info WHERE 1 = 0", "x", false));
            // Ledger 1's Remarks is null, so a null value also gives the default.
            Assert.Equal("x", Lib.GetRecordValue(Db, "SELECT Remarks FROM Erp_Dbase_Ledger WHERE LedgerID = 1", "x", false));
            Assert.Equal("x", Lib.GetRecordValue(Db, "SELECT Nothing FROM Missing", "x", false));
            // GetSqlDataTableNew gives null, not an empty table, when the query fails.
            Assert.Null(Lib.GetSqlDataTableNew(Db, "SELECT Nothing FROM Missing", false));
        }

        [Fact]
        public void GetConfigValueFromFileGivesTheSettingOrTheDefault()
        {
            string Folder = Path.GetTempPath();
            File.WriteAllText(Path.Combine(Folder, "Setting.Sys"), " Data Source=here \n");
            // Spaces and the line end around the setting are trimmed.
            Assert.Equal("Data Source=here", Lib.GetConfigValueFromFile(Folder, "Setting.Sys", "default", false));
            File.Delete(Path.Combine(Folder, "Setting.Sys"));
            Assert.Equal("default", Lib.GetConfigValueFromFile(Folder, "Setting.Sys", "default", false));
        }

        [Fact]
        public void GetObjectListGivesEachKindInTheOrderAsked()
        {
            string Db = StandIn.Connection("Acme2223");
            // Column 0 is the object's name and column 5 its type code.
            string[] Names(string Type, string Order) => Tool.GetObjectList(Db, Type, Order, false, "").Rows.Cast<DataRow>().Select(r => r[0] + " " + r[5]).ToArray();
            Assert.Equal(new[] { "fn_NetAmount FN" }, Names("Function", "Name"));
            Assert.Equal(new[] { "EmsNet_Dbase_Setup U", "Erp_Config_Voucher U", "Erp_Dbase_Ledger U", "Sys_Company_Info U" }, Names("Table", "Name"));
            Assert.Equal(new[] { "trg_Erp_Dbase_Ledger_Insert TR" }, Names("Trigger", "Name"));
            // Ordered by create_date, the summary view comes first because it is the older of the
            // two.
            Assert.Equal(new[] { "View_Ledger_Summary V", "View_Ledger_List V" }, Names("View", "create_date"));
            Assert.Equal(new[] { "View_Ledger_List V", "View_Ledger_Summary V" }, Names("View", "Name"));
            Assert.Equal(new[] { "Erp_Proc_Ledger_List P", "LoginUserSecurity P" }, Names("STORED PROCEDURE", "Name"));
            // The kind matches in any case, as "STORED PROCEDURE" above shows.
            DataTable Procedures = Tool.GetObjectList(Db, "Stored Procedure", "Name", false, "");
            Assert.Equal("LoginUserSecurity", Procedures.Rows[1]["Name"]);
            // Column 1 of the list is passed as the object id, and the script may begin with white
            // space.
            Assert.StartsWith("CREATE PROCEDURE [dbo].[LoginUserSecurity]", Tool.GetObjectScript(Db, Procedures.Rows[1][1].ToString(), "LoginUserSecurity", false, true).TrimStart());
        }

        [Fact]
        public void ATableScriptMakesTheSameColumnsInAnotherDatabase()
        {
            const string RS = "CREATE TYPE [dbo].[RS] FROM [numeric](15, 2) NOT NULL";
            // The RS type is made in both databases before the table, because the Amount column
            // uses it.
            string Source = NewDatabase("ScriptSource", RS + "\nGo\nCREATE TABLE [dbo].[Ledger]([ID] [bigint] IDENTITY(5,2) NOT NULL, [Name] [nvarchar](40) NULL, " +
                "[Code] [char](3) NOT NULL, [Amount] [dbo].[RS] NOT NULL, [Rate] [decimal](9, 4) NULL, [Notes] [nvarchar](max) NULL)");
            string Script = Tool.GetObjectScript(Source, Lib.GetRecordValue(Source, "SELECT object_id FROM sys.objects WHERE name = 'Ledger'", "", false), "Ledger", false, true);
            // The script keeps the identity seed and step, lengths, precision, scale, nullability
            // and the user type, with one tab-indented column per line.
            Assert.Equal("CREATE TABLE [dbo].[Ledger](\n\t[ID] [bigint] IDENTITY(5,2) NOT NULL,\n\t[Name] [nvarchar](40) NULL,\n\t[Code] [char](3) NOT NULL,\n" +
                "\t[Amount] [dbo].[RS] NOT NULL,\n\t[Rate] [decimal](9, 4) NULL,\n\t[Notes] [nvarchar](max) NULL\n)", Script);

            string Copy = NewDatabase("ScriptCopy", RS + "\nGo\n" + Script);
            string Columns = "SELECT c.name, t.name, c.max_length, c.precision, c.scale, c.is_nullable, c.is_identity FROM sys.columns c JOIN sys.types t ON t.user_type_id = c.user_type_id ORDER BY c.column_id";
            // The copy is judged by the columns' names, types, sizes, nullability and identity in
            // both databases.
            Assert.Equal(Rows(Source, Columns), Rows(Copy, Columns));
        }

        string[] Rows(string Db, string Sql)
        {
            return Lib.GetSqlDataTable(Db, Sql).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
        }
    }
}
