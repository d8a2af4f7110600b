using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CloneDatabase.Tests
{
    /// <summary>
    /// The jobs of the window that Program opens after sign-in, driven through its own handlers on
    /// the sample company database Acme2223.
    /// </summary>
    [Collection("StandIn")]
    public class JobTests
    {
        static UpgradeSubmission Open(string Db, string Action)
        {
            UpgradeSubmission Form = new UpgradeSubmission { UpgradeServerConnSTR = StandIn.Connection("VCloudServer"), Developer = "admin", _AppVersion = "2303.30.11" };
            Form.Show();
            // As a user picks them from the lists.
            Get<ComboBox>(Form, "Action").SelectedItem = Action;
            Get<ComboBox>(Form, "DbaseList").SelectedItem = Db;
            return Form;
        }

        /// <summary>
        /// Searches child controls at every depth. A name that no control has throws on [0] and
        /// fails the test, and of several matches the first is used.
        /// </summary>
        static T Get<T>(Form Form, string Name) where T : Control
        {
            return (T)Form.Controls.Find(Name, true)[0];
        }

        /// <summary>Each row of the result as its values joined by spaces.</summary>
        static string Proposals(Form Form)
        {
            // The two proposed names, new company then new database, separated by one space, as in
            // "Acme_Clone Acme2223_Clone".
            return Get<TextBox>(Form, "NewRegCompanyName").Text + " " + Get<TextBox>(Form, "NewDBName").Text;
        }

        static string[] Column(string Db, string Sql)
        {
            // Each row's values are joined by single spaces. A DBNull joins as empty text, so a
            // null last column leaves a trailing space, as in the "Acme2223 " ending checked for
            // Sys_Company_Info.
            return new SqlLibrary.SqlLibrary().GetSqlDataTable(StandIn.Connection(Db), Sql).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
        }

        static string Value(string Db, string Sql)
        {
            // Single throws unless the query gives exactly one row, so this also checks the row
            // count.
            return Column(Db, Sql).Single();
        }

        /// <summary>Runs Create and answers the message boxes until the job ends with Done.</summary>
        static MessageBoxes Create(UpgradeSubmission Form, string Done)
        {
            using (MessageBoxes Boxes = new MessageBoxes())
            {
                // The click starts the job. The wait ends only once the final message is shown and
                // DbaseList is enabled again, so the caller's next step sees a finished window.
                Get<Button>(Form, "button3").PerformClick();
                // Mono's SqlClient repeats a server error's text on a second line.
                Boxes.Until(() => Boxes.Texts.Any(t => t.StartsWith(Done)) && Get<ComboBox>(Form, "DbaseList").Enabled);
                return Boxes;
            }
        }

        [Fact]
        public void ChoosingADatabaseShowsItsProceduresAndProposesTheNewNames()
        {
            UpgradeSubmission Form = Open("Acme2223", "Clone");
            Assert.Contains("Acme2223", Get<ComboBox>(Form, "DbaseList").Items.Cast<string>());
            Assert.Equal(new[] { "Erp_Proc_Ledger_List", "LoginUserSecurity" }, Get<DataGridView>(Form, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
            Assert.Equal("2Objects", Get<Label>(Form, "label2").Text);
            Assert.Equal("Acme", Get<TextBox>(Form, "RegCompanyName").Text);
            // Clone appends _Clone to both the registered company name and the database name.
            Assert.Equal("Acme_Clone Acme2223_Clone", Proposals(Form));
            Form.Close();
        }

        [Fact]
        public void SwitchingTheActionChangesTheProposals()
        {
            UpgradeSubmission Form = Open("Acme2223", "Clone");
            Get<ComboBox>(Form, "Action").SelectedItem = "New FY";
            // New FY moves the year part of the database name on, from 2223 to 2324, and gives the
            // company a _2324 suffix.
            Assert.Equal("Acme_2324 Acme2324", Proposals(Form));
            Get<ComboBox>(Form, "Action").SelectedItem = "Clone";
            Assert.Equal("Acme_Clone Acme2223_Clone", Proposals(Form));
            // A database with no registry row proposes names from its own name.
            Get<ComboBox>(Form, "DbaseList").SelectedItem = "VCloudServer";
            Assert.Equal("VCloudServer_Clone VCloudServer_Clone", Proposals(Form));
            Get<ComboBox>(Form, "Action").SelectedItem = "New FY";
            // With no year part in the name, New FY keeps the database name as it is and changes
            // only the company name.
            Assert.Equal("VCloudServer_2324 VCloudServer", Proposals(Form));
            Form.Close();
        }

        [Fact]
        public void CloneCopiesEveryObjectAndRow()
        {
            UpgradeSubmission Form = Open("Acme2223", "Clone");
            MessageBoxes Boxes = Create(Form, "Clone of DataBase Created");
            Assert.Equal("Want to Start Creating Clone", Boxes.Texts[0]);
            // Slashes are turned into backslashes so the check holds whichever separator the
            // server reports in the file path.
            Assert.Equal(@"C:\Sql_Data\Acme2223_Clone.mdf", Value("Master", "SELECT physical_name FROM sys.master_files WHERE database_id IN (SELECT database_id FROM sys.databases WHERE name = 'Acme2223_Clone') AND file_id = 1").Replace('/', '\\'));

            string Objects = "SELECT name, type FROM sys.objects ORDER BY name";
            Assert.Equal(Column("Acme2223", Objects), Column("Acme2223_Clone", Objects));
            // The summary view reads the list view, which is newer: it failed on the views' pass and
            // was made on the retry pass after it.
            Assert.Equal(new[] { "View_Ledger_List", "View_Ledger_Summary" }, Column("Acme2223_Clone", "SELECT name FROM sys.objects WHERE type = 'V' ORDER BY create_date"));
            Assert.Empty(Get<ListBox>(Form, "listBox1").Items);
            foreach (string Table in Column("Acme2223", "SELECT name FROM sys.objects WHERE type = 'U'"))
                Assert.Equal(Value("Acme2223", "SELECT COUNT(*) FROM " + Table), Value("Acme2223_Clone", "SELECT COUNT(*) FROM " + Table));
            // The identity column keeps its values, gaps and all.
            Assert.Equal(new[] { "1", "3", "4" }, Column("Acme2223_Clone", "SELECT LedgerID FROM Erp_Dbase_Ledger ORDER BY LedgerID"));
            Assert.Contains("EmsNet_Registry_LoggedUsers", Value("Acme2223_Clone", "SELECT definition FROM sys.sql_modules WHERE object_id IN (SELECT object_id FROM sys.objects WHERE name = 'LoginUserSecurity')"));
            // Clone registers no company, unlike New FY, which adds a registry row.
            Assert.Equal("0", Value("Master", "SELECT COUNT(*) FROM EmsNet_Registry_LoginInfo WHERE DbaseName = 'Acme2223_Clone'"));

            // After a job, choosing another database lists that database's procedures (it has none).
            Get<ComboBox>(Form, "DbaseList").SelectedItem = "VCloudServer";
            Assert.Equal("0Objects", Get<Label>(Form, "label2").Text);

            Assert.Equal(3, Directory.GetFiles(Application.StartupPath, "Acme2223_Clone_*Log.txt").Length);

            // A second clone of the same database is refused by the server, and the window is usable again.
            Get<ComboBox>(Form, "DbaseList").SelectedItem = "Acme2223";
            // The wait ends on the server's own error text, which Create matches by its start.
            Create(Form, "Database 'Acme2223_Clone' already exists. Choose a different database name.");
            Assert.True(Get<ComboBox>(Form, "Action").Enabled);
            Form.Close();
        }

        [Fact]
        public void NewFinancialYearCopiesTheCarriedTablesAndRegistersTheCompany()
        {
            UpgradeSubmission Form = Open("Acme2223", "New FY");
            MessageBoxes Boxes = Create(Form, "Acme2324 Created and Registered");
            Assert.Contains("Create New Fy Flag", Boxes.Texts);

            Assert.Equal(Column("Acme2223", "SELECT name FROM sys.objects ORDER BY name"), Column("Acme2324", "SELECT name FROM sys.objects ORDER BY name"));
            // Only the tables that CheckTransferRegistryData lists bring their rows.
            Assert.Equal("2", Value("Acme2324", "SELECT COUNT(*) FROM Erp_Config_Voucher"));
            // Erp_Config_Voucher keeps its two rows, while Erp_Dbase_Ledger, which has rows in the
            // source, starts empty.
            Assert.Equal("0", Value("Acme2324", "SELECT COUNT(*) FROM Erp_Dbase_Ledger"));
            Assert.Contains("EmsNet_Registry_LoggedUsers", Value("Acme2324", "SELECT definition FROM sys.sql_modules WHERE object_id IN (SELECT object_id FROM sys.objects WHERE name = 'LoginUserSecurity')"));
            Assert.Equal("Acme_2324 Acme2324 " + StandIn.Server, Value("Master", "SELECT CompanyName, DbaseName, ServerName FROM EmsNet_Registry_LoginInfo WHERE DbaseName = 'Acme2324'"));
            // The old year's database is linked forward to the new one.
            Assert.Equal("Acme2324", Value("Acme2223", "SELECT Next_FY_Dbase FROM Sys_Company_Info"));
            // The year 23-24 runs from 04.01.2023 to 03.31.2024. The new database points back to
            // Acme2223, and its null Next_Fy_Dbase shows as the trailing space.
            Assert.Equal("04.01.2023 03.31.2024 Acme2324 Acme2223 ", Value("Acme2324", "SELECT Start_Fy, End_Fy, Current_Fy_Dbase, Prev_Fy_Dbase, Next_Fy_Dbase FROM Sys_Company_Info"));
            Assert.Equal("Acme2324 04.01.2023 23", Value("Acme2324", "SELECT DbaseName, FinancialYearStartDate, YearID FROM EmsNet_Dbase_Setup"));

            Form.Close();
        }

        [Fact]
        public void CreateRefusesTheMistakesThatTheCodeChecks()
        {
            string[] Expected = { "No Database Selected for Next Financial Year", "Company Name Already Exist", "New Year Database (Financial Year 23-24) For the Selected Database Not Allowed" };
            // Each window trips one check, in the order of Expected: no database chosen, a company
            // name that is already registered, and New FY on a database whose 23-24 year is
            // refused.
            UpgradeSubmission NoDatabase = Open("", "Clone"), Registered = Open("Acme2223", "Clone"), No2324 = Open("VCloudServer", "New FY");
            Get<TextBox>(Registered, "NewRegCompanyName").Text = "Acme";
            using (MessageBoxes Boxes = new MessageBoxes())
            {
                foreach (UpgradeSubmission Form in new[] { NoDatabase, Registered, No2324 })
                {
                    // Counting the messages shown before the click makes each wait consider only
                    // messages the click brings, and ending on an Expected text lets earlier
                    // prompts pass.
                    int Shown = Boxes.Texts.Count;
                    Get<Button>(Form, "button3").PerformClick();
                    Boxes.Until(() => Boxes.Texts.Count > Shown && Expected.Contains(Boxes.Texts.Last()));
                    Assert.True(Get<ComboBox>(Form, "DbaseList").Enabled && Get<ComboBox>(Form, "Action").Enabled);
                    Form.Close();
                }
                // Each refusal appeared once and in order, whatever other messages came between
                // them.
                Assert.Equal(Expected, Boxes.Texts.Where(t => Expected.Contains(t)));
            }
            // No refused job made a database: the Acme databases are only those of the three known
            // names, which other tests may have made.
            Assert.Equal(new[] { "Acme2223", "Acme2223_Clone", "Acme2324" }.Intersect(Column("Master", "SELECT name FROM sys.databases")).Count(),
                Column("Master", "SELECT name FROM sys.databases WHERE name LIKE 'Acme%'").Length);
        }
    }
}
