/*
 * Creates a new SQL Server database beside a chosen source database and rebuilds it there, either
 * as a plain clone or as a next-year copy that also registers a new company. Form1_Load reads the
 * server from a config file and builds the connection strings, and choosing a database or an
 * action fills in the proposed names. The Create button checks the name, then calls CreateDbase,
 * which creates the empty database and points CloneDBConnectionString at it and
 * MasterConnectionString at the source, and then starts backgroundWorker1. DoWork only posts
 * CreateObjects back to the UI thread, so the whole copy runs there, kept responsive by
 * Application.DoEvents. CreateObjects scripts each object from the source and runs it on the
 * target through ExecuteSql, retries the failures queued in listBox1, copies table data through
 * TransferData and writes log files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data.SqlClient;
using SqlLibrary;
using System.IO;

//Version No : 2303.30.11

namespace CloneDatabase
{
    public partial class Form1 : Form
    {
        #region  (Global Variable)

        /// <summary>
        /// Starts on the master catalog, and Form1_Load rebuilds it for the configured server.
        /// CreateDbase later points it at the source database, which CreateObjects reads objects
        /// from and, in New FY mode, updates.
        /// </summary>
        public string MasterConnectionString = "Data Source=sqlhost.example;Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";
        /// <summary>
        /// Overwritten in Form1_Load from Connection.Sys, then pointed at the selected database by
        /// DbaseList_TextChanged. The retry passes read scripts through it, and TransferData reads
        /// the source row counts through it.
        /// </summary>
        public string ConnectionString = "Data Source=sqlhost.example;Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";

        /// <summary>
        /// Target of all object scripts and data copies. CreateDbase sets it to the newly created
        /// database only after CREATE DATABASE succeeds.
        /// </summary>
        public string CloneDBConnectionString = "Data Source=sqlhost.example;Initial Catalog=CloneDB;user id=sa;password=YOUR_PASSWORD";

        /// <summary>
        /// Set to true only by button1_Click. It is handed to CreateObjects as its third argument.
        /// </summary>
        bool CloneDbase = false;
        /// <summary>
        /// Stays on the master catalog of the configured server. EmsNet_Registry_LoginInfo is read
        /// and written through it, and DbaseList_TextChanged derives ConnectionString from it by
        /// swapping the catalog name.
        /// </summary>
        string RegistryConnectionString = string.Empty;
        /// <summary>
        /// Server name taken from the configured connection string. The other connection strings
        /// and the New FY registry row are built from it.
        /// </summary>
        string _Server = string.Empty;
        /// <summary>
        /// Number of failed scripts shown in the ErrorCount label. ExecuteSql increments it, and it
        /// is reset to 0 at the start of each run and of each retry pass.
        /// </summary>
        public int _ErrorCount = 0;
        /// <summary>
        /// Name of the database most recently created by CreateDbase. The New FY registration row
        /// stores it.
        /// </summary>
        string DbaseName = string.Empty;
        /// <summary>
        /// When true, CreateObjects registers the new database and rewrites its company settings,
        /// and TransferData copies only the tables that CheckTransferRegistryData accepts instead
        /// of every table.
        /// </summary>
        bool CreatNewFy = false;
        #endregion
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handler of the hidden Clone button. It creates the target database first and starts the
        /// copy only if that succeeds. On failure nothing has been locked yet, so there is nothing
        /// to unlock.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {     
            if(DbaseList.Text=="")
            {
                MessageBox.Show("No Database Selected for Next Financial Year");
                return;
            }
            CloneDbase = true;//true for Clone False For NewFy
            CreatNewFy = false;
            if (CreateDbase(DbaseList.Text, true) == 0) return;
            // Locks the inputs that the job keeps reading, DbaseList.Text among them.
            // Application.DoEvents lets the user interact while the copy runs, and these inputs
            // must not change in that time.
            DbaseList.Enabled = false;
            NewRegCompanyName.ReadOnly = true;
            button1.Enabled = false;
            button2.Enabled = false;
            richTextBox1.Text = "";
            listBox1.Items.Clear();
            listBox2.Items.Clear();
            _ErrorCount = 0;
            
            // DoWork only posts CreateObjects to the UI thread, so this call returns at once.
            backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// Older build sequence over six passes: functions, tables, the data copy followed by
        /// views, a retry loop, and stored procedures. It reads objects through ConnectionString
        /// and writes them through CloneDBConnectionString.
        /// </summary>
        public void CreateObjects()
        {
            // Objects that use the user-defined type dbo.RS need it in place before they are
            // created, so it runs ahead of every pass. The statement contains no "@", the
            // separator passed with it.
            string Sql = @"CREATE TYPE[dbo].[RS] FROM[numeric](15, 2) NOT NULL";
            new SqlLibrary.SqlLibrary().ExecuteSql(this.CloneDBConnectionString, Sql, "@",true);
            DataTable dt = null;
            // The pass index i decides what dt holds. Passes 2 and 4 change i inside the body, so
            // one iteration can cover two passes.
            for (int i = 0;i<6;i++)
            {
                if (i == 0) dt = new ScriptingTool.ScriptingTool().GetObjectList(ConnectionString, "Function", "Name", false, "");
                if (i==1)
                {
                     dt = new ScriptingTool.ScriptingTool().GetObjectList(ConnectionString, "Table", "Name", false, "");
                }
                // Data is copied before views are created, and i++ goes straight on to the views, so
                // the tables are not scripted a second time.
                if (i==2) 
                    { TransferData(CreatNewFy); i++; }
                // Views are taken in create_date order instead of by name, so each view comes
                // after the views that already existed when it was created. Views that still fail
                // go to the retry loop.
                if (i==3) dt = new ScriptingTool.ScriptingTool().GetObjectList(ConnectionString, "View", "create_date", false, "");
                //Arrange List to be reprocessed
                if (i == 4) 
                    
                    {
                        // Retry loop, where k counts the passes. Each pass moves the queued
                        // failures from listBox1 into listBox2, clears the error display and
                        // re-runs every entry. New failures land in listBox1 again.
                        int k = 0;
                        while (true)
                        {
                            k++;
                            listBox2.Items.Clear();
                            _ErrorCount = 0;
                            ErrorCount.Text = "0";
                            richTextBox1.Text = "";
                            foreach (string Item in listBox1.Items)
                                listBox2.Items.Add(Item);
                            listBox1.Items.Clear();
                            // {ConcurrentAccounts}{179963802}
                            foreach (string Item in listBox2.Items)
                            {
                                // Each retry entry must hold two brace groups, "{name}{id}", as
                                // ExecuteSql writes it. MC[0] is the name and MC[1] is the object id.
                                Regex ItemNo = new Regex(@"\{.*?\}");
                                System.Text.RegularExpressions.MatchCollection MC = ItemNo.Matches(Item);

                                // Example: "{ConcurrentAccounts}{179963802}" gives ObjectName
                                // ConcurrentAccounts and ObjectID 179963802.
                                string ObjectName = MC[0].ToString().Replace("{", "").Replace("}", "");
                                string ObjectID = MC[1].ToString().Replace("{", "").Replace("}", "");

                                // Scripts the object again from the source by its id and name.
                                string Ssql = new ScriptingTool.ScriptingTool().GetObjectScript(ConnectionString, ObjectID, ObjectName, false, true);
                                string sql = "";

                                string S0 = "/*********" + ObjectName + "********/\n" + "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER ON\nGo\n";
                                string S1 = "SET ANSI_NULLS OFF\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n";

                                // Appending "?" makes the test false for both null and an empty
                                // string, because null concatenates as empty. An object with no
                                // script is skipped.
                                if (Ssql + "?" != "?")
                                {
                                    if (Ssql != "") sql = S0 + Ssql + "\nGo\n" + S1;
                                    // A script that contains a double quote gets a wrapper with
                                    // QUOTED_IDENTIFIER OFF instead, so SQL Server reads
                                    // double-quoted text as string literals. This wrapper replaces
                                    // the S0/S1 one rather than adding to it.
                                    if (Ssql.Contains("\"")) sql = "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n" + Ssql + "\nGo\n";
                                    ExecuteSql(this.CloneDBConnectionString, sql, "\nGo\n", true, ObjectName, ObjectID);
                                }

                            }

                            // While failures remain, up to three passes run. After the third pass
                            // i becomes 5, so the stored procedures load in this same iteration,
                            // and the for loop ends after them. When the queue empties, i stays 4
                            // and dt still holds the view list, so the views are scripted again
                            // below before pass 5.
                            if (listBox1.Items.Count > 0)
                            {
                                if (k < 3) continue;
                                i++;
                            }
                            break;

                        }

                       
                    }
                if (i == 5) dt = new ScriptingTool.ScriptingTool().GetObjectList(ConnectionString, "STORED PROCEDURE", "Name", false, "");
                // Binds the list for this pass to the grid. The row loop below reads the grid
                // rows, not dt.
                dataGridView1.DataSource = dt;
                dataGridView1.Columns[0].Width = 350;
                label2.Text = dataGridView1.Rows.Count.ToString() + "Objects";
                int j = 0;
                foreach (DataGridViewRow dr in dataGridView1.Rows)
                {
                    string ObjectType = "";

                    // Column positions come from GetObjectList: 0 holds the name, 1 the object id
                    // and 5 the type code. The loop depends on that order.
                    string ObjectName = dr.Cells[0].Value.ToString();
                    string ObjectID = dr.Cells[1].Value.ToString();
                    string xtype = dr.Cells[5].Value.ToString().Trim();
                    j++;
                    label3.Text = j.ToString();
                    // Lets the form repaint and handle input, since this code runs on the UI
                    // thread.
                    Application.DoEvents();

                    // Only in passes 1 and 3 (tables and views), names whose upper-cased form
                    // contains _PAGE_, _TMP_ or _TMP1_ are not created.
                    if (ObjectName.ToUpper().Contains("_PAGE_") && (i == 1 || i == 3)) { continue; }
                    if (ObjectName.ToUpper().Contains("_TMP_") && (i == 1 || i == 3)) { continue; }
                    if (ObjectName.ToUpper().Contains("_TMP1_") && (i == 1 || i == 3)) { continue; }


                    // An unknown type code shows a message box, and the object is still scripted
                    // below.
                    switch (xtype.ToUpper())
                    {
                        case "U": ObjectType = "Table"; break;
                        case "V": ObjectType = "View"; break;
                        case "FN": ObjectType = "Function"; break;
                        case "P": ObjectType = "Procedure"; break;
                        default: MessageBox.Show(xtype + " Not Registered"); break;
                    }

                    // S0 names the object in a banner comment and turns ANSI_NULLS and
                    // QUOTED_IDENTIFIER on before the body, and S1 turns both off after it.
                    // Splitting on "\nGo\n" sends each SET, the body and each closing SET as
                    // separate commands on the one connection that ExecuteSql opens, where SET
                    // options persist.
                    string S0 = "/*********" + ObjectName + "********/\n" + "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER ON\nGo\n";
                    string S1 = "SET ANSI_NULLS OFF\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n";

                    string Ssql = new ScriptingTool.ScriptingTool().GetObjectScript(ConnectionString, ObjectID, ObjectName, false, true);
                    string sql = "";
                    if (Ssql + "?" != "?")
                    {
                        if (Ssql != "") sql = S0 + Ssql + "\nGo\n" + S1;
                        if (Ssql.Contains("\"")) sql = "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n" + Ssql + "\nGo\n";
                        ExecuteSql(this.CloneDBConnectionString, sql, "\nGo\n", true, ObjectName, ObjectID);
                    }
                    Application.DoEvents();
                }


            } // for i 
        }

        public string LoginSecuritySql()
        {
            // Rules inside the script: a user already listed for this database is refused unless
            // the last scan is more than 90 seconds old, so a 30-second gap gives a wait of 90 -
            // 30 = 60 seconds. @LicenseCount starts at 5 unless LicenseUser overrides it. An
            // unknown @Auth code is added while fewer rows exist, refused at exactly 5 rows, and
            // added after the table is emptied when there are more than 5.
            string Sql = "/*********LoginUserSecurity********/\n" +
                "SET ANSI_NULLS ON\n" +
                "Go\n" +
                "SET QUOTED_IDENTIFIER ON\n" +
                "Go\n" +
                "Alter PROCEDURE [dbo].[LoginUserSecurity] \n" +
                "\t\t@UserName NVarchar(85), \n" +
                "\t\t@Password Nvarchar(300), \n" +
                "\t\t@CompName Nvarchar(85), \n" +
                "       @Auth Nvarchar(85)='0', \n" +
                "       @GatewayVersion int=0 \n" +
                "\t\n" +
                " \n" +
                "AS \n" +
                "Declare @Sql Nvarchar(Max) \n" +
                "Declare @Key Nvarchar(300) \n" +
                "Declare @Login int \n" +
                "Declare @LogComp Nvarchar(85) \n" +
                "Declare @Log int \n" +
                "Declare @LicenseCount int \n" +
                " \n" +
                "Declare @SiteCode Nvarchar(12) \n" +
                "Declare @MD5SiteCode Nvarchar(12) \n" +
                "Declare @FinalSiteCode Nvarchar(30) \n" +
                "Declare @LicenseKey Nvarchar(40) \n" +
                " \n" +
                "Declare @EC1 VARCHAR(100) \n" +
                "Declare @EC2 VARCHAR(100) \n" +
                "Declare @EC3 VARCHAR(100) \n" +
                "Declare @Gap int \n" +
                "Declare @C_Comp VarChar(100) \n" +
                "Declare @OptSuffix Varchar(1)\n" +
                "BEGIN \n" +
                "       Set @OptSuffix='0' \n" +
                " \n" +
                " \n" +
                "       if @GatewayVersion=0 \n" +
                "           Begin \n" +
                "               Select '0' as Command,'Error : S009 \n" +
                " Ems Gatway 1408.12.1 X or Later Version is Required. \n" +
                " Contact Administrator' As Msg \n" +
                "               return \n" +
                "           End \n" +
                "       Else \n" +
                "           Begin \n" +
                "               if(@GatewayVersion<1408121) \n" +
                "                    Begin \n" +
                "                       Select '0' as Command,'Error : S009 \n" +
                " Ems Gatway 1408.12.1 X or Later Version is Required. \n" +
                " Contact Administrator' As Msg \n" +
                "                       return \n" +
                "                    End \n" +
                "           End \n" +
                " \n" +
                "\tIF  Not EXISTS (SELECT * FROM TempDB.sys.objects WHERE Name='EmsNet_Registry_LoggedUsers') \n" +
                "\t\tBegin \n" +
                "\t\t\tCREATE TABLE TempDB.[dbo].[EmsNet_Registry_LoggedUsers]( \n" +
                "\t\t\t\t\t[SessionLogID] [bigint] IDENTITY(1,1) NOT NULL, \n" +
                "\t\t\t\t\t[DbaseName] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, \n" +
                "\t\t\t\t\t[UserName] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, \n" +
                "\t\t\t\t\t[ComputerName] [nvarchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, \n" +
                "\t\t\t\t\t[LoginTime] [smalldatetime] NOT NULL, \n" +
                "\t\t\t\t\t[LastScanTime] [smalldatetime] NOT NULL \n" +
                "\t\t\t\t) ON [PRIMARY] \n" +
                "\t\tEnd \n" +
                " \n" +
                " \n" +
                "\tif Exists(select name from sysobjects where name='Sys_Proc_LTW_Transfer')          \n" +
                "\t\tBegin \n" +
                "           Exec Sys_Proc_LTW_Transfer \n" +
                "\t\tEnd\t\n" +
                "\tif Exists(select name from sysobjects where name='License')          \n" +
                "\t\tBegin \n" +
                "\t\t\tExec License @Key OUTPUT \n" +
                "\t\t\tprint 'Key No For the Data is ' + @Key \n" +
                "\t\tEnd\t\n" +
                "\tElse \n" +
                "\t\tBegin \n" +
                "\t\t\tSet @Sql='CREATE PROCEDURE License \n" +
                "\t\t\t\t\t\t\t@Key Nvarchar(300) OUTPUT\t\n" +
                " \n" +
                "\t\t\t\t\t\twith encryption \n" +
                "\t\t\t\t\t\tAs \n" +
                "\t\t\t\t\t\t\tBEGIN \n" +
                "\t\t\t\t\t\t\t\tset @Key= ''00000000000000000000'' \n" +
                "\t\t\t\t\t\t\tEND' \n" +
                "\t\t\t\tExec(@Sql) \n" +
                "\t\t\tEnd \n" +
                " \n" +
                " \n" +
                "Select @Login=count(*) From EmsNet_Dbase_User Where UserName=@UserName and DefaultPassword=@Password and BlockUser=0 \n" +
                "\tif(@Login=0) \n" +
                "\t\tBegin \n" +
                "\t\t\tselect @Login=count(*) From EmsNet_Dbase_User Where UserName=@UserName and DefaultPassword=@Password and BlockUser=1 \n" +
                "\t\t\tif(@Login>0) \n" +
                "\t\t\t\tSelect '0' As Command,'Error : S008 \n" +
                " User Blocked.' + \n" +
                "\t\t\t\t\t\t\t\t\t\t\t\t'Contact Administrator' As Msg \n" +
                "\t\t\telse \n" +
                "\t\t\t\tSelect '0' As Command,'Error : S003 \n" +
                " Invalid User Name/Password. \n" +
                " Try Again' As Msg \n" +
                "\t\t\n" +
                "\t\t\tReturn \n" +
                "\t\tEnd \n" +
                "\t       \n" +
                "\tif(Select Count(*) From TempDB.Dbo.EmsNet_Registry_LoggedUsers Where UserName=@UserName and DbaseName=DB_NAME())>0 \n" +
                "\t\tBegin \n" +
                "\t\t\tPrint 'Yes'\n" +
                "\t\t\tSELECT @Gap=datediff(s,LastScanTime,getdate()),@C_Comp=ComputerName From TempDB.Dbo.EmsNet_Registry_LoggedUsers Where UserName=@UserName and DbaseName=DB_NAME() \n" +
                "\t\t\tprint @Gap \n" +
                "\t\t\tif(@Gap)>90 \n" +
                "\t\t\t\tBegin \n" +
                "\t\t\t\t\tDelete From TempDB.Dbo.EmsNet_Registry_LoggedUsers Where UserName=@UserName and DbaseName=DB_NAME() \n" +
                "\t\t\t\t\tInsert into TempDB.Dbo.EmsNet_Registry_LoggedUsers (DbaseName,UserName,ComputerName,LoginTime,LastScanTime) Values (DB_Name(),@UserName,@CompName,GetDate(),GetDate()) \n" +
                "\t\t\t\tEnd \n" +
                "\t\t\tElse \n" +
                "\t\t\t\tBegin \n" +
                "\t\t\t\t\tif(@C_Comp=@CompName) \n" +
                "\t\t\t\t\t\tSelect '0' As Command,'Error : S010 \n" +
                " Not Allowed to Login \n" +
                " User Already Logged on ' + @C_Comp + ' Computer Wait for ' + Convert(Nvarchar,90-@Gap) + ' Sec' As Msg \n" +
                "\t\t\t\t\tElse \n" +
                "                        Select '0' As Command,'Error : S011 \n" +
                " Not Allowed to Login \n" +
                " User Already Logged on ' + @C_Comp + ' Computer Wait for ' + Convert(Nvarchar,90-@Gap) + ' Sec' As Msg \n" +
                "\t\t\t\t\tReturn \n" +
                "\t\t\t\tEnd \n" +
                "\t\tEnd \n" +
                "\tElse \n" +
                "\t\tBegin \n" +
                "\t\t\tDelete From TempDB.Dbo.EmsNet_Registry_LoggedUsers Where UserName=@UserName and DbaseName=DB_NAME() \n" +
                "\t\t\tInsert into TempDB.Dbo.EmsNet_Registry_LoggedUsers (DbaseName,UserName,ComputerName,LoginTime,LastScanTime) Values (DB_Name(),@UserName,@CompName,GetDate(),GetDate()) \n" +
                "\t\tEnd \n" +
                "\t\n" +
                " \n" +
                " \n" +
                " \n" +
                "\t\t\tEXEC sp_configure 'show advanced options', 1 \n" +
                "\t\t\tRECONFIGURE with override \n" +
                "\t\t\tEXEC sp_configure 'xp_cmdshell', 1 \n" +
                "\t\t\tRECONFIGURE with override \n" +
                "\t\t\tCreate table #results(data varchar(250)) \n" +
                "\t\t\tInsert #results exec master..xp_cmdshell 'ipconfig /all' \n" +
                "\t\t\t\n" +
                " \n" +
                "\t\t\tSelect @SiteCode=Data From ( select replace(replace(replace(replace(replace( \n" +
                "\t\t\t\t\t\tdata,' ',''),'.',''),'PhysicalAddress',''),':',''),'-','')  As Data \n" +
                "\t\t\t\t\t\tFrom #results where data like '%Physical%' )Eff Where data not Like '%0000%' \n" +
                " \n" +
                "           Declare @ID Nvarchar(100)  \n" +
                "          -- Exec EmsnetDBID @ID OUTPUT \n" +
                "         --  Set @MD5SiteCode= @ID  \n" +
                "          -- Print @MD5SiteCode \n" +
                "\t\t\t\n" +
                "\t\t\tSelect @FinalSiteCode=Substring(@SiteCode,1,1) + Substring(@MD5SiteCode,1,1) +Substring(@SiteCode,2,1) + Substring(@MD5SiteCode,2,1) +''+ \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\tSubstring(@SiteCode,3,1) + Substring(@MD5SiteCode,3,1) +Substring(@SiteCode,4,1) + Substring(@MD5SiteCode,4,1) +''+ \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\tSubstring(@SiteCode,5,1) + Substring(@MD5SiteCode,5,1) +Substring(@SiteCode,6,1) + Substring(@MD5SiteCode,6,1) +''+ \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\tSubstring(@SiteCode,7,1) + Substring(@MD5SiteCode,7,1) +Substring(@SiteCode,8,1) + Substring(@MD5SiteCode,8,1) +''+ \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\tSubstring(@SiteCode,9,1) + Substring(@MD5SiteCode,9,1) +Substring(@SiteCode,10,1) + Substring(@MD5SiteCode,10,1) +''+ \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\t\t\t\t\t\t\tSubstring(@SiteCode,11,1) + Substring(@MD5SiteCode,11,1) +Substring(@SiteCode,12,1) + Substring(@MD5SiteCode,12,1) \n" +
                "\t\t\t\t\t\t\t\t\t\n" +
                "\t\t\tPrint @SIteCode +'-'+ @MD5SiteCode \n" +
                "\t\t\tPrint @FinalSiteCode \n" +
                "\t\t\t \n" +
                "\t\t\tDrop Table #results \n" +
                "\t\t\tEXEC sp_configure 'show advanced options', 1 \n" +
                "\t\t\tRECONFIGURE with override \n" +
                "\t\t\tEXEC sp_configure 'xp_cmdshell', 0 \n" +
                "\t\t\tRECONFIGURE with override \n" +
                " \n" +
                " \n" +
                " \n" +
                "\t\t\tSELECT @EC1=\tCAST(N'' AS XML).value('xs:base64Binary(xs:hexBinary(sql:column(''bin'')))','VARCHAR(MAX)')   \n" +
                "\t\t\t\t\tFROM (SELECT CAST(@FinalSiteCode AS VARBINARY(MAX)) AS bin) AS bin_sql_server_temp \n" +
                " \n" +
                "\t\t\tSELECT @EC2=\tCAST(N'' AS XML).value('xs:base64Binary(xs:hexBinary(sql:column(''bin'')))','VARCHAR(MAX)')   \n" +
                "\t\t\t\t\tFROM (SELECT CAST(@EC1 AS VARBINARY(MAX)) AS bin) AS bin_sql_server_temp \n" +
                " \n" +
                "\t\t\tSELECT @EC3=\tCAST(N'' AS XML).value('xs:base64Binary(xs:hexBinary(sql:column(''bin'')))','VARCHAR(MAX)')   \n" +
                "\t\t\t\t\tFROM (SELECT CAST(@EC2 AS VARBINARY(MAX)) AS bin) AS bin_sql_server_temp \n" +
                " \n" +
                "\t\t\tprint @EC3 \n" +
                " \n" +
                " \n" +
                "            IF Not EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[EmsNet_Dbase_LicenseReg]') AND type in (N'U')) \n" +
                "\t\t\t\tCREATE TABLE [dbo].[EmsNet_Dbase_LicenseReg]( \n" +
                "\t\t\t\t\t\t\t[CompName] [nvarchar](max) COLLATE Latin1_General_CI_AI NOT NULL, \n" +
                "\t\t\t\t\t\t\t[Code] [nvarchar](max) COLLATE Latin1_General_CI_AI NOT NULL, \n" +
                "\t\t\t\t\t\t\t[RegistrationDate] [datetime] NOT NULL CONSTRAINT [DF_EmsNet_Dbase_LicenseReg_RegistrationDate]  DEFAULT (getdate()) \n" +
                "\t\t\t\t\t\t) ON [PRIMARY] \n" +
                "           if(Select count(*) From EmsNet_Dbase_LicenseReg Where Code= @Auth)=0 \n" +
                "\t\t\t\tBegin \n" +
                "\t\t\t\t\tSet @LicenseCount=5 \n" +
                "\t                if Exists(select name from sysobjects where name='LicenseUser')          \n" +
                "\t\t                Begin \n" +
                "\t\t\t                Exec LicenseUser @LicenseCount OUTPUT \n" +
                "\t\t                End\t\n" +
                "\t\t\t\t\tif(Select Count(*) From EmsNet_Dbase_LicenseReg)>@LicenseCount \n" +
                "\t\t\t\t\t\tDelete From EmsNet_Dbase_LicenseReg \n" +
                "\t\t\t\t\tif(Select Count(*) From EmsNet_Dbase_LicenseReg)<@LicenseCount \n" +
                "\t\t\t\t\t\tInsert into EmsNet_Dbase_LicenseReg (CompName,Code) Values(@CompName,@Auth) \n" +
                "\t\t\t\t\tElse \n" +
                "\t\t\t\t\t\tBegin \n" +
                "\t\t\t\t\t\t\tSelect '0' As Command,'Error : S012 \n" +
                " Computers Exceeding License Count. \n" +
                " Contact Fabrikam Support' As Msg \n" +
                "\t\t\t\t\t\t\tReturn \n" +
                "\t\t\t\t\t\tEnd \n" +
                "\t\t\t\tEnd\t\n" +
                "\t\t    Update \tEmsNet_Dbase_LicenseReg Set CompName=@CompName Where Code= @Auth\n" +
                "\t\t\n" +
                "\t\t\tSelect @LicenseKey=upper(SUBSTRING(sys.fn_sqlvarbasetostr(HASHBYTES('MD5',@EC3)),4,20))\t \n" +
                "\t\t\tif(@Key=@LicenseKey) \n" +
                "\t\t\t\tSelect '1'+@OptSuffix As Command \n" +
                "\t\t\telse \n" +
                "\t\t\t\tSelect '9'+@OptSuffix As Command   --Demo Version \n" +
                "End\n" +
                "Go\n" +
                "SET ANSI_NULLS OFF\n" +
                "Go\n" +
                "SET QUOTED_IDENTIFIER OFF\n" +
                "Go\n" +
                "\n";
            // The script is only returned here. The three-argument CreateObjects runs it on the
            // target, split on "\nGo".
            return Sql;
        }

        /// <summary>
        /// Build sequence used by the background job, in nine passes: functions, tables, triggers,
        /// views, up to three retry passes for failures, stored procedures, then data. Objects are
        /// scripted from MasterDBConnString and run on _CloneDBConnectionString. Afterwards it
        /// replaces the login procedure, registers a New FY database, writes three log files and
        /// unlocks the form.
        /// </summary>
        public void CreateObjects(string MasterDBConnString, string _CloneDBConnectionString, bool AllowTransferData)
        {
            // As in the six-pass sequence, dbo.RS is created before any object that uses it.
            string Sql = @"CREATE TYPE[dbo].[RS] FROM[numeric](15, 2) NOT NULL";
            new SqlLibrary.SqlLibrary().ExecuteSql(_CloneDBConnectionString, Sql, "@", true);
            DataTable dt = null;
            // Always true here, so the name filter below always applies outside pass 8.
            bool SkipTempObjects = true;
            // Passes 1 to 4 and pass 8 fill dt. Passes 5 to 7 and pass 9 end with continue and
            // never reach the grid.
            for (int i = 1; i < 10; i++)
            {
                if (i == 1) dt = new ScriptingTool.ScriptingTool().GetObjectList(MasterDBConnString, "Function", "Name", false, "");
                if (i == 2) dt = new ScriptingTool.ScriptingTool().GetObjectList(MasterDBConnString, "Table", "Name", false, "");
                if (i == 3) dt = new ScriptingTool.ScriptingTool().GetObjectList(MasterDBConnString, "Trigger", "Name", false, "");
                // Views are taken in create_date order, so each view follows the views that
                // existed when it was created. Any that still fail are picked up by passes 5 to 7.
                if (i == 4) dt = new ScriptingTool.ScriptingTool().GetObjectList(MasterDBConnString, "View", "create_date", false, "");
                //Arrange List to be reprocessed
                if (i == 5 || i == 6||i==7)
                {
                    // A retry pass with nothing queued is skipped, so once the queue is empty the
                    // later retry passes do nothing.
                    if (listBox1.Items.Count <= 0) continue;
                    // Moves the queue into listBox2 and clears listBox1 first, because ExecuteSql
                    // appends each new failure to listBox1 while listBox2 is being walked.
                    listBox2.Items.Clear();
                    _ErrorCount = 0;
                    ErrorCount.Text = "0";
                    richTextBox1.Text = "";
                    foreach (string Item in listBox1.Items)
                        listBox2.Items.Add(Item);
                    listBox1.Items.Clear();
                    // {ConcurrentAccounts}{179963802}
                    foreach (string Item in listBox2.Items)
                    {
                        Regex ItemNo = new Regex(@"\{.*?\}");
                        System.Text.RegularExpressions.MatchCollection MC = ItemNo.Matches(Item);

                        string ObjectName = MC[0].ToString().Replace("{", "").Replace("}", "");
                        string ObjectID = MC[1].ToString().Replace("{", "").Replace("}", "");

                        // Retries read the script through ConnectionString and write through
                        // CloneDBConnectionString. With the inputs locked, these name the same
                        // source and target databases as the two parameters that DoWork passes.
                        string Ssql = new ScriptingTool.ScriptingTool().GetObjectScript(ConnectionString, ObjectID, ObjectName, false, true);
                        string sql = "";

                        string S0 = "/*********" + ObjectName + "********/\n" + "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER ON\nGo\n";
                        string S1 = "SET ANSI_NULLS OFF\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n";

                        if (Ssql + "?" != "?")
                        {
                            if (Ssql != "") sql = S0 + Ssql + "\nGo\n" + S1;
                            if (Ssql.Contains("\"")) sql = "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n" + Ssql + "\nGo\n";
                            ExecuteSql(this.CloneDBConnectionString, sql, "\nGo\n", true, ObjectName, ObjectID);
                        }

                    }
                    // Skips the grid binding below, which would otherwise script again whatever dt
                    // last held.
                    continue;
                }
                // Stored procedures come after the retry passes, so failures here stay in listBox1
                // and only reach the error log file.
                if (i == 8) dt = new ScriptingTool.ScriptingTool().GetObjectList(MasterDBConnString, "STORED PROCEDURE", "Name", false, "");
                // Data is copied last, after every object exists. The i++ takes i to 10, and the
                // continue then ends the loop.
                if (i == 9)
                {
                    TransferData(CreatNewFy);
                    i++;
                    continue;
                }

                dataGridView1.DataSource = dt;
                dataGridView1.Columns[0].Width = 350;
                label2.Text = dataGridView1.Rows.Count.ToString() + "Objects";
                int j = 0;
                // Reads the name from column 0 and the object id from column 1 of the
                // GetObjectList result. A null cell there would throw on ToString.
                foreach (DataGridViewRow dr in dataGridView1.Rows)
                {
                    string ObjectName = dr.Cells[0].Value.ToString();
                    string ObjectID = dr.Cells[1].Value.ToString();
                    string xtype = dr.Cells[5].Value.ToString().Trim();
                    j++;
                    label3.Text = j.ToString();
                    Application.DoEvents();

                    // Outside pass 8, names are matched in upper case and, instead of being
                    // created, are listed in LeftOutFiles: _PAGE_ unless it is also _PAGE_CONF,
                    // _TMP_ unless it is one of three kept table and view patterns, and any
                    // _TMP1_. Example: Sales_Page_1 is left out, while Sales_Page_Conf is created.
                    if (SkipTempObjects)
                    {
                        if (i != 8)
                        {
                            if (ObjectName.ToUpper().Contains("_PAGE_") && !ObjectName.ToUpper().Contains("_PAGE_CONF")) { LeftOutFiles.Items.Add(ObjectName); continue; }
                            if (ObjectName.ToUpper().Contains("_TMP_") && !ObjectName.ToUpper().Contains("_CONTROL_TMP_TABLE") && !ObjectName.ToUpper().Contains("_PROTO_TMP_TABLE") && !ObjectName.ToUpper().Contains("_PROTO_TMP_VIEW")) { LeftOutFiles.Items.Add(ObjectName); continue; }
                            if (ObjectName.ToUpper().Contains("_TMP1_")) { LeftOutFiles.Items.Add(ObjectName); continue; }
                        }
                    }
                    string S0 = "/*********" + ObjectName + "********/\n" + "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER ON\nGo\n";
                    string S1 = "SET ANSI_NULLS OFF\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n";

                    // Each object's script comes from the source by id and name. Empty scripts are
                    // skipped, and a double quote switches the wrapper to QUOTED_IDENTIFIER OFF,
                    // as in the retry passes.
                    string Ssql = new ScriptingTool.ScriptingTool().GetObjectScript(MasterDBConnString, ObjectID, ObjectName, false, true);
                    string sql = "";
                    if (Ssql + "?" != "?")
                    {
                        if (Ssql != "") sql = S0 + Ssql + "\nGo\n" + S1;
                        if (Ssql.Contains("\"")) sql = "SET ANSI_NULLS ON\nGo\nSET QUOTED_IDENTIFIER OFF\nGo\n" + Ssql + "\nGo\n";
                        ExecuteSql(_CloneDBConnectionString, sql, "\nGo\n", true, ObjectName, ObjectID);
                    }
                    Application.DoEvents();
                }

            } // for i 
            // Lets pending UI work finish before the modal message boxes below.
            Application.DoEvents();

            // This box and the ones below are modal and hold the run until the user presses OK.
            MessageBox.Show("Modifiying Login Security");
            // The procedure is created with ALTER, so it must already exist in the target. Phase 8
            // has already copied it there.
            // The script is split on "\nGo" so that each SET and ALTER runs as its own batch.
            new SqlLibrary.SqlLibrary().ExecuteSql(_CloneDBConnectionString, LoginSecuritySql(), "\nGo", true);
            MessageBox.Show("Login Security Modified. Press OK To Proceed for Registration");

            string Sqlx;
            int ir;
            // New FY path: registers the new company, then sets the year links in both databases.
            // A clone only shows a message.
            if (CreatNewFy)
            {
                // The values are given by position with no column list, so the registry table must
                // accept company name, database name and server name in that order. DbaseName is
                // the database created by CreateDbase.
                Sqlx = "Insert into EmsNet_Registry_LoginInfo Values('" + SqlQuote(NewRegCompanyName.Text) + "','" + SqlQuote(DbaseName) + "','" + SqlQuote(_Server) + "')";
                ir = new SqlLibrary.SqlLibrary().ExecuteSql(RegistryConnectionString, Sqlx, "Go", true);
                // The follow-up updates run only when the registry insert reports 1.
                if (ir == 1)
                {
                    //Update Master with Old Dbase With Next FY DBase

                    Sqlx = "Update Sys_Company_Info Set Next_FY_Dbase='" + SqlQuote(NewDBName.Text) + "'";
                    // MasterConnectionString points at the source database by now, so this marks
                    // the new database as the source's next-year database.
                    ir = new SqlLibrary.SqlLibrary().ExecuteSql(MasterConnectionString, Sqlx, "Go", true);

                    // On the new database, the year range and the database links are rewritten:
                    // the source becomes the previous-year database and the next-year link is
                    // cleared. The message boxes show each statement before it runs.
                    Sqlx = "Update Sys_Company_Info Set Start_Fy='04.01.2023',End_Fy='03.31.2024',Current_Fy_Dbase='" + SqlQuote(NewDBName.Text) + "',Prev_Fy_Dbase='" + SqlQuote(DbaseList.Text) + "',Next_Fy_Dbase=''";
                    MessageBox.Show(Sqlx);
                    ir = new SqlLibrary.SqlLibrary().ExecuteSql(CloneDBConnectionString, Sqlx, "Go", true);
                    // Also rewrites the start dates, database name and year id of the setup row in
                    // the new database.
                    Sqlx = "Update EmsNet_Dbase_Setup Set FinancialYearStartDate='04.01.2023',AccountBooksDate='04.01.2023',InventoryBookDate='04.01.2023',DbaseName='" + SqlQuote(NewDBName.Text) + "',YearID=23";
                    MessageBox.Show(Sqlx);
                    ir = new SqlLibrary.SqlLibrary().ExecuteSql(CloneDBConnectionString, Sqlx, "Go", true);

                    MessageBox.Show("Company Info Modified");
                }

                // ir holds the result of the last statement run. When the insert succeeded, this
                // message therefore depends on the final setup update.
                if (ir == 1)
                {
                    MessageBox.Show(NewDBName.Text + " Created and Registered");
                }
            }
            else MessageBox.Show("Clone of DataBase Created");

            // Writes three logs to the startup folder, named after the new database plus the hour
            // and minute. They hold the objects left out by the name filter, the failures still
            // queued in listBox1, and the tables chosen for the data copy.
            using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\" + NewDBName.Text + "_" + DateTime.Now.ToString("hhmm") + "_Log.txt"))
            {
                foreach (object o in LeftOutFiles.Items)
                    sw.WriteLine(o.ToString());
            }
            using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\" + NewDBName.Text + "_Error_" + DateTime.Now.ToString("hhmm")+ "_Log.txt"))
            {
                foreach (object o in listBox1.Items)
                    sw.WriteLine(o.ToString());
            }
            using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\" + NewDBName.Text + "_DataCopy_" + DateTime.Now.ToString("hhmm") + "_Log.txt"))
            {
                foreach (object o in DataCopy.Items)
                    sw.WriteLine(o.ToString());
            }
            // The controls are given back only here, at the very end of the job.
            UnlockControls();

        }

        /// <summary>
        /// Gives back the controls that a job locks, when it ends or cannot start.
        /// </summary>
        private void UnlockControls()
        {
            DbaseList.Enabled = true;
            NewRegCompanyName.ReadOnly = false;
            button1.Enabled = true;
            button2.Enabled = true;
            Action.Enabled = true;
        }


        public void CreateClone()
        {
        }
        /// <summary>
        /// Runs once at start. It loads the configured connection, derives the server name,
        /// rebuilds the master, target and registry strings for that server, then fills the Action
        /// list and the database list.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            
            // Reads the file Connection.Sys in the startup folder through GetConfigValueFromFile,
            // passing the built-in string along.
            ConnectionString = new SqlLibrary.SqlLibrary().GetConfigValueFromFile(Application.StartupPath, "Connection.Sys", ConnectionString, true);
            
            _Server = new SqlLibrary.SqlLibrary().GetConnectionStringInfo(ConnectionString, "Server");
            
            // All three start on the master catalog. CreateDbase later changes
            // MasterConnectionString and CloneDBConnectionString, while RegistryConnectionString
            // stays on master.
            MasterConnectionString = "Data Source=" + _Server + ";Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";
            CloneDBConnectionString = "Data Source=" + _Server + ";Initial Catalog=CloneDB;user id=sa;password=YOUR_PASSWORD";
            RegistryConnectionString = "Data Source=" + _Server + ";Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";

            Action.Items.Clear();
            Action.Items.Add("Clone");
            Action.Items.Add("New FY");
            // Setting the text fires Action_TextChanged, which does nothing while no database is
            // selected.
            Action.Text = "Clone";
            GetDbaseList();

            // Turns on double buffering for the grid through the extension method.
            DoubleBufferedDataGridView.ExtensionMethods.DoubleBuffered(dataGridView1, true);

        }
        /// <summary>
        /// Runs one script on a new connection and returns 1 on success. A SqlException returns -1
        /// or 0 through GetHashErrorCode, and any other exception returns 0. Both failure paths log
        /// the full script and the message to richTextBox1, add "{ObjectName}{ObjectID}" to
        /// listBox1 for the retry passes, and raise the error count.
        /// </summary>
        public int ExecuteSql(string ConnectionString, string Sql, string Seperator, bool ErrorMsg,string ObjectName,string ObjectID)
        {
            SqlConnection SqlConnectionObj = new SqlConnection(ConnectionString);
            try
            {
                SqlConnectionObj.Open(); 
                SqlCommand SqlCommandObj = new SqlCommand();
                SqlCommandObj.CommandType = CommandType.Text;
                SqlCommandObj.Connection = SqlConnectionObj;

                // When the separator is present, the script is split with Regex.Split, which
                // treats Seperator as a case-insensitive pattern, so "\nGO\n" splits too. Example:
                // "SET A\nGo\nBODY\nGo\n" gives "SET A", "BODY" and "", and the empty piece is
                // skipped.
                if (Sql.Contains(Seperator))
                {

                    string[] strArray = System.Text.RegularExpressions.Regex.Split(Sql, Seperator, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    foreach (string SqlItem in strArray)
                    {
                        // Empty pieces, and a piece that reads exactly NONE, are not sent.
                        if ((SqlItem != ""))
                        {
                            if (SqlItem != "NONE")
                            {
                                // CommandTimeout is in seconds, so 300000 lets one batch run for
                                // about 83 hours.
                                SqlCommandObj.CommandTimeout = 300000;
                                SqlCommandObj.CommandText = SqlItem;
                                // The first failing piece throws and ends the loop, so the later
                                // pieces of the same script do not run. The object is queued once.
                                SqlCommandObj.ExecuteNonQuery();
                            }
                        }
                    }
                }
                else
                {
                    SqlCommandObj.CommandTimeout = 300000;
                    SqlCommandObj.CommandText = Sql;
                    SqlCommandObj.ExecuteNonQuery();
                }
            }
            catch (SqlException SqlEx)
            {
                // Appends rather than replaces, so the box keeps every failure of the current
                // pass. The retry passes clear it.
                richTextBox1.Text = richTextBox1.Text + Environment.NewLine + "*** Sql Error   ********************************************" + Environment.NewLine + Sql + Environment.NewLine + SqlEx.Message;
                // The retry passes parse this "{name}{id}" format with their brace regex.
                listBox1.Items.Add("{" + ObjectName + "}{" + ObjectID + "}");
                _ErrorCount++;
                ErrorCount.Text = _ErrorCount.ToString() + " Errors";
                int xErrorCode = GetHashErrorCode(SqlEx.Message);
                SqlConnectionObj.Close();
                // Returns -1 only when the server message carries HASHERRORCODE=-1, otherwise 0,
                // so a SqlException never yields 1.
                return xErrorCode;
            }
            catch (Exception ex)
            {
                richTextBox1.Text = richTextBox1.Text + Environment.NewLine + "**** Execution Error ****************************************8*************************************************************" + Environment.NewLine +  Sql + Environment.NewLine + ex.Message;
                // A non-SQL failure is queued the same way.
                listBox1.Items.Add("{" + ObjectName + "}{" + ObjectID + "}");
                _ErrorCount++;
                ErrorCount.Text = _ErrorCount.ToString() + " Errors";
                SqlConnectionObj.Close();
                return 0;
            }
            SqlConnectionObj.Close();
            // Only a run in which every piece succeeded reaches this return.
            return 1;
        }
        /// <summary>
        /// Upper-cases the message so the marker matches in any case. Example: a message containing
        /// "hashErrorCode=-1" gives -1, and any other message gives 0.
        /// </summary>
        public int GetHashErrorCode(string ErrorMessage)
        {
            if (ErrorMessage.ToUpper().Contains("HASHERRORCODE=-1")) return -1; else  return 0;
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL string literal, and turns null
        /// into an empty string. Example: A'B becomes A''B.
        /// </summary>
        private string SqlQuote(string Value)
        {
            return Value == null ? "" : Value.Replace("'", "''");
        }
        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket, so the name is read as one
        /// identifier. Example: a]b becomes [a]]b], and null gives [].
        /// </summary>
        private string SqlBracket(string Value)
        {
            return "[" + (Value == null ? "" : Value.Replace("]", "]]")) + "]";
        }
        /// <summary>
        /// Fills DbaseList with every database name on the server, system databases included, in
        /// name order. A null or empty result leaves the list empty.
        /// </summary>
        public void GetDbaseList()
        {

            string sql = "SELECT name FROM master.sys.databases Order By Name";
            DataTable dt1 = new SqlLibrary.SqlLibrary().GetSqlDataTable(ConnectionString, sql);
            DbaseList.Items.Clear();
            if (dt1 != null)
            {
                if (dt1.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt1.Rows)
                        DbaseList.Items.Add(dr[0].ToString());
                }
            }

        }

        /// <summary>
        /// Runs on every text change of the editable list, typing included. It points
        /// ConnectionString at the chosen database, shows its stored procedures, looks up its
        /// registered company name, and proposes the new company and database names for the chosen
        /// action.
        /// </summary>
        private void DbaseList_TextChanged(object sender, EventArgs e)
        {
            // Points ConnectionString at the chosen database by replacing the "Master" catalog
            // name of the registry's connection, which stays on master after CreateDbase points
            // MasterConnectionString at the source.
            ConnectionString = RegistryConnectionString.Replace("Master", DbaseList.Text);
            // Lists the stored procedures of the chosen database in the grid, and label2 shows
            // their count.
            DataTable dt = new ScriptingTool.ScriptingTool().GetObjectList(ConnectionString, "STORED PROCEDURE", "Name", false, "");
            dataGridView1.DataSource = dt;
            dataGridView1.Columns[0].Width = 350;
            label2.Text = dataGridView1.Rows.Count.ToString() + "Objects";

            string ServerName = string.Empty;
            string CompanyName = string.Empty;
            // Only the first matching registry row is used. With no match, RegCompanyName is
            // cleared.
            DataTable dt1 = new  SqlLibrary.SqlLibrary().GetSqlDataTableNew(RegistryConnectionString, "Select * From EmsNet_Registry_LoginInfo Where DbaseName='" + SqlQuote(DbaseList.Text) + "'", true);
              if(dt1!=null)
            {
                if(dt1.Rows.Count>0)
                {
                    ServerName = dt1.Rows[0]["ServerName"].ToString();
                    CompanyName = dt1.Rows[0]["CompanyName"].ToString();
                }
            }
            RegCompanyName.Text = CompanyName;


            // The suffix depends on the action: a registered company "Acme" becomes "Acme_Clone"
            // or "Acme_2324". Without a registry row, the database name is used in its place.
            if (RegCompanyName.Text != "")
            {
                if (Action.Text == "Clone")
                {
                    NewRegCompanyName.Text = RegCompanyName.Text + "_Clone";
                }
                else
                {
                    NewRegCompanyName.Text = RegCompanyName.Text + "_2324";
                }
            }
            else
            {
                if (Action.Text == "Clone")
                    NewRegCompanyName.Text = DbaseList.Text + "_Clone";
                else NewRegCompanyName.Text = DbaseList.Text + "_2324";
            }
            // The new database's name comes from the database's own name, registered or not.
            // Example: "Acme2223_Old" becomes "Acme2324_Old", and then "Acme2324" after the cut at
            // the first underscore.
            if (Action.Text == "Clone") NewDBName.Text = DbaseList.Text + "_Clone";
            else NewDBName.Text = DbaseList.Text.Replace("2223", "2324").Replace("2022", "2023").Split('_')[0];


        }

        /// <summary>
        /// Posts CreateObjects to the UI thread with BeginInvoke and returns at once. DoWork
        /// therefore finishes quickly, and the whole job, with its control and grid updates, runs
        /// on the UI thread.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.BeginInvoke(new Action(() => CreateObjects(MasterConnectionString,CloneDBConnectionString,CloneDbase)));
        }

        /// <summary>
        /// Hidden button that loads VCloud_MasterPool_LedgerInfo from the selected database into
        /// the grid.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DataTable dt1 = new SqlLibrary.SqlLibrary().GetSqlDataTable(ConnectionString, "Select * From VCloud_MasterPool_LedgerInfo");
            dataGridView1.DataSource = dt1;
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns true when TBL matches one of the listed table names. Both sides are upper-cased,
        /// so case does not matter, and a match is also added to DataCopy. In New FY mode,
        /// TransferData copies rows only for tables that return true. Example: "sys_company_info"
        /// returns true.
        /// </summary>
        public bool CheckTransferRegistryData(string TBL)
        {
            bool Skip = false;
            if ("BAR_CODE_CONFIGURATION".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Backup_PageIDChange_EmsNet_Dbase_User".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Backup_Erp_Config_Voucher".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Sys_Dbase_Record_Search_Storage".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_RouteCardStatusV1_ToolBar_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_RequisitionSlipWM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_RequisitionSlip_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ReferenceAdjustmentVoucher_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_RawMaterialmasterV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_RawMaterialMasterV1".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PurchaseSchedule_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PurchaseOrderWM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PurchaseOrderV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionStatus_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionSlipSPM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionSlipOrderBOM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionSlip_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionReportWM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionReportV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionMaterialReconcillationV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductionCenterMasterV1".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PPCMTSV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PPCMTAV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PPCMaterialReconcillationV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PerformaInvoiceWM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PatternDetails_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PartyBundleTransfer_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_DBase_PackingStandardMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_PackingSlipV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MTSAcknowledge_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MixtureIssueMemo_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EMSNet_Dbase_MaterialTestCertificate_config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MaterialReceiptWM_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MaterialReceiptV2_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MaterialIssueV2_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MaterialIssueIndent_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_MaterialIdentity_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ManufactureProcedure_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_LOTTicket_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_LocationTransferVoucher_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_LocationMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_LocationMaster".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_LedgerMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_JobWorkerMaterialControlMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_JobOrderV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_IQCV1_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_IPO_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_IntrestInformationMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTTaxationMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTTaxationMaster".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTServiceTaxationMaster".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTITCRegisterV1_ToolBar_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTITCAdjustment_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTInwardCreditNote_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTInvoice_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTDepositeVoucher_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTDebitNote_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GroupEffectivePriceManagementPurchase_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_GRNV2_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_FinishedGoodMasterV1".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_FamilyToolProductionReport_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ExciseModvatClaimVoucher_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMaster_LoginInfo".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_DbasE_EInvoiceAPI_TokenDetails".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_DPR_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_Download_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_CostCenterMaster_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("EmsNet_Dbase_ComplaintRegister_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Sys_Advance_Search_Setting".ToUpper()==TBL .ToUpper() )Skip = true;

            if("HawkEyeV2_Dbase_Machine_Information_Config".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Erp_Dbase_TallyConfig".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Erp_Dbase_Location_Master".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Erp_Dbase_Auto_Backup".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Erp_Dbase_Advice_ID_Generation".ToUpper()==TBL .ToUpper() )Skip = true;

            if("Erp_Dbase_Account_Master_Bank_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_WorkOrder_Billbook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Voucher".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Valuation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_UPN".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Trial_Balance".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Transport_Order".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_TR6_Challan".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_TDS_Deposite_Memo".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Tariff_Head_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_System".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Store_Stock_Valuation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Stock_Reconcilation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_ST38_Book".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Service_Billbook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sales_Tax".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sale_Schedule".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sale_Return_Complaint_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sale_Return_Billbook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sale_Order_Ammendment".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sale_Order".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_RG1_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Revenue_Figure".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Requisition_Slip".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Sale_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Sale_Bill_Detail_Item_Wise".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Jobwork_ISP_Ledger".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Financial_Material_Issue_Daybook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Expense_Analysis".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_Cost_Center_Expense_Detail".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Report_BOM".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Supplementry".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Schedule".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Order_Ammendment".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Order".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Debit_Note".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Billbook_Purchase_Head".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Purchase_Billbook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Profit_Loss".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Production_Report".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Product_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Process_Sheet".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Print_Form".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_PDI".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Part_Patent_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Packing_Standard".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Opening_Material_Voucher".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Material_Transformation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Material_Transfer".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Material_Reciept".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Material_Issue".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Material_Debit_Note".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Location_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Line_Rejection".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Jobwork_Billbook_Purchase_Head".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Jobwork_Billbook".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Job_Order_ISP".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Job_Order_Ammendment".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Job_Order".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Invoice".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Indent".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_IMIR".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_GRN".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_General_Challan_Approval".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Excise_Transaction_Voucher".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Excise_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Cheque_Bounce_Memo".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Challan".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Bill_Of_Material_Operation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Batch_Printing".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Bank_Reconcilation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Balance_Sheet".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Backlog_Invoice".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_ARE3".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Advice".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Account_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_57F_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_UsageRestriction".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Shift".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Systemtable_DigitalSignLocation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_System_BackupConfig".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Report_RateAnalysis".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_MultiVersionModules".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Module_ImportData".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_DotNet_PrintModule".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_DocumentDbase".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_WorkOrderV2_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_WorkOrderV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_WorkOrder_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_VoucherReceipt_Config_MarutiLedger".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_VoucherJournal_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_VoucherContra_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_VendorSupplierMaster_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_Upgrade_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TransporterMaster_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TransporterMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TransporterGRBook_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ToolRectificationMemoV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ToolBreakdownMemoV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TechnicalData_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_StockReconcillation_SFMOSP_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_StockReconcillation_SFM_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_StockJournalVoucher_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ShiftHandOverV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_DBase_Setup".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SamplePlanMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SaleSchedule_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SaleOrderV3_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SaleOrderV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SalaryHeadMaster_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_RTGSInfo_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_RouteCardV2_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("VCloud_MasterPool_AccountInfo".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_SMS_Info".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Report_PendingJobShadeCard".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ChequeCancellationMemo_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ChallanOutV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_CastingMetallurgy_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_CastingEngineering_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_CaseStudyLogBookV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_BOMV4_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_BillOfMaterialConsumption_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_AccountMasterV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Config_StockReconcillationSFM_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Config_StockReconcillationOSPSFM_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Config_Report_GSTR2".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Company_Info".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_CompanyInfo".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Power_Strip_Data".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Report_Filter_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_FY".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Seq_Dbase".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_MasterPool_Product".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_MasterPool_GSTTaxation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_RouteCardV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_OSPScrapVoucher_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMasterV2_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMaster_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_DispatchAdviceV1_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ContractorMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_User".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Module_PrintFormat".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Config_Purchase_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Store_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Product_Master_ID_Generation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_SalaryHead".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_MasterShift".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_EffectiveBOM".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_User_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProcessProduction_Plan_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTServiceTaxationMaster_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMasterV2_CategoryConfig".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Account_Age_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Group_NatureID".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Report_StoreStock_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_WIPProcess".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Temp_Report_Purchase_Analysis_Sequence".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Stock_Age_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_LicenseReg".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_DataPool_EmployeeAttendence".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Report_SortOrder".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Purchase_Analysis_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Pass_Through_Device".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Color_Table".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_WorkCenter_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_GSTBillSundryMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Print_Export_Format".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Excise_Register_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Voucher_Customiser".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Summary_Tds_Formulae".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Tds_Master_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Tds_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Voucher_Customiser".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_EnterpriseType".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_Employee_SalaryHead_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Unit_Configuration".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Last_Usage".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Menu_Default_EnterpriseHide".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TallyImport_Misspelled_Groups".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SalaryHeadMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Sale_Bill_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("HawkEyeV2_Dbase_System_Master_StopReason".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Profit_Loss_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Module_Last_Record".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_WorkCenter_Master_User_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Revenue_Figure_Adjustment_Head".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_System_MonthDefinition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SamplePlanMaster_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SalarySheet_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Drop_Erp_Dbase_Sampling_Plan_Master_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Month_Table".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Config_Part_Wise_Excise_Detail".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Config_Monthly_Sale_Dispatch".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Account_Group_Nature".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Event_Logger_Waste_Event".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_TallyTags".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Power_Strip_Items".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ManufactureProcedure_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Rights_SortOrder".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_ProductGroupMasterV1".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_MetallurgyParameterMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_EmployeeMaster_DetailsSalary".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_DotNet_Report".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Config_Sale_Register".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Sale_Bill_Definition_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Module".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_DotNet_PrintMDIInfo".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Bill_Sundry_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_System_InformationBar".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Product_Group_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Balance_Sheet_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_System_HashControlGridConfig".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_TallyImport_MasterGroup".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_AccountGroupMasterV1".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Sales_Tax_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Sales_Tax_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_System_InformationBar_InfoIndex".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Temp_Report_Trial_Balance_Sequence".ToUpper()==TBL.ToUpper() )Skip = true;

            if("SysEventLogDbaseSize".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Search_Criteria".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Voucher_Customiser_Ref_Type_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Module_UserRights".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Module_Registry".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Obsoleted_Object".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_State".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Rewrite_VAT_Config".ToUpper()==TBL.ToUpper() )Skip = true;

            if("sundry_table".ToUpper()==TBL.ToUpper() )Skip = true;

            if("SysEventLogUserLogin".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Transaction_Priority_Table".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Print_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Unit".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_MasterPool_GSTUnit".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_VoucherJournal_Group_Sorting".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_EInvoiceUnit".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_UserRecentUsage".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_System_GSTConfig".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Account_Group_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Account_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_Group_Sorting".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Print_Registry_Header".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Event_Logger_Complete_Event".ToUpper()==TBL.ToUpper() )Skip = true;

            if("SysEventLogModule".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_QCDefectMaster".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Report_Graph_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Report_Page_Configuration".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_SaleOrderV3_Fitting_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Account_Master_ID_Generation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Config_Sales_Tax_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Module_Grid_Configuration".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Sys_Control_Parameter".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Details_Deletion".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_MasterPool_Operation".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_DotNet_Modules".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Dbase_Definition".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Header_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Module_CrystalPrintFormat".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_MasterPool_MaterialGrade".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Print_Registry_Module".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Save_Procedure".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Temp_Objects".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Form_Dbase_Objects".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_Dbase_Voucher_Customiser_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_SystemTable_PortCode".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_SelectionBox_Coordinates".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Next_Fy_Transfer_Data".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Print_Registry_Module_Print_Report".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Menu_Objects".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Print_Registry_Report".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Erp_General_Parameter".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Maruti_Payment_Code_Master".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Menu_Default".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Report_Header_Details".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Registry_Menu_Role_Group".ToUpper()==TBL.ToUpper() )Skip = true;

            if("Sys_Registry_Auto_Upgrade".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_Upgrade_UpgradeLog".ToUpper()==TBL.ToUpper() )Skip = true;

            if("EmsNet_Dbase_Upgrade_TocInfo".ToUpper()==TBL.ToUpper() )Skip = true;


            // Records each match in DataCopy, which the job writes to the _DataCopy_ log file.
            if (Skip) DataCopy.Items.Add(TBL);
            return Skip;
        }


        /// <summary>
        /// Copies rows from the selected source database into every table of the target, or in New
        /// FY mode only into the tables that CheckTransferRegistryData accepts. It then compares
        /// the source and target row counts for each table and logs the result.
        /// </summary>
        public void TransferData(bool NewFy)
        {
         
            // The table list comes from the target, so only tables that were created there are
            // filled.
            DataTable dt = new ScriptingTool.ScriptingTool().GetObjectList(CloneDBConnectionString, "Table", "Name", false, "");
            dataGridView1.DataSource = dt;
            // Cleared before the loop, because CheckTransferRegistryData refills it with the
            // accepted tables.
            DataCopy.Items.Clear() ;
            label2.Text =  dt.Rows.Count.ToString();
            int j = 0;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                j++;
                label3.Text = j.ToString();
                Application.DoEvents();

                string TBL = dr.Cells["Name"].Value.ToString();
                bool Skip = false;
                // Skip is true for a table whose rows are to be copied: for every table when NewFy
                // is false, and only for listed tables when it is true.
                if (NewFy)
                   Skip = CheckTransferRegistryData(TBL);
                else Skip = true;

                if (Skip)
                {
                    string SetID = "";
                    string EndSetID = "";
                    string Sql = string.Empty;
                    string Els = "*";

                    // Counts the identity columns of the target table. If there are any, copying
                    // explicit values needs IDENTITY_INSERT on and an explicit column list.
                    if (new SqlLibrary.SqlLibrary().GetRecordValue(CloneDBConnectionString, "Select Count(*) from sys.columns where is_identity = 1 and object_name(object_id)='" + SqlQuote(TBL) + "'", "0", true) != "0")
                    {
                        SetID = "set Identity_Insert " + SqlBracket(TBL) + " on " + Environment.NewLine + "Go" + Environment.NewLine;
                        EndSetID = Environment.NewLine + "set Identity_Insert " + SqlBracket(TBL) + " off " + Environment.NewLine + "Go";
                        // The column list is taken from the columns of a SELECT * on the target
                        // table, each name bracketed. Example: columns ID and Name give Els =
                        // [ID],[Name].
                        DataTable dt1 = new SqlLibrary.SqlLibrary().GetSqlDataTable(CloneDBConnectionString, "Select * From " + SqlBracket(TBL));
                        if(dt1!=null)
                        {
                            foreach(DataColumn Col in dt1.Columns)
                            {
                                if (Els == "*") Els = SqlBracket(Col.ColumnName); else Els = Els + "," + SqlBracket(Col.ColumnName);
                            }
                        }
                    }
                    // Identity example for table Items: "set Identity_Insert [Items] on", then
                    // "Insert into [Items]([ID],[Name]) Select [ID],[Name] From
                    // [Source].Dbo.[Items]", then the matching off statement, with Go lines
                    // between them. Without an identity column, the plain INSERT ... SELECT *
                    // depends on the two tables having the same column order, as they do when the
                    // table was scripted from the source.
                    if (SetID != "")
                         Sql = SetID + "Insert into " + SqlBracket(TBL) + "(" + Els + ") Select " + Els + "  From " + SqlBracket(DbaseList.Text) + ".Dbo." + SqlBracket(TBL) + Environment.NewLine + "Go" + EndSetID;
                    else Sql = "Insert into " + SqlBracket(TBL) + " Select * From " + SqlBracket(DbaseList.Text) + ".Dbo." + SqlBracket(TBL);

                    new SqlLibrary.SqlLibrary().ExecuteSql(CloneDBConnectionString, Sql, "\nGo", true);

                    // Compares the row counts after the insert. A mismatch such as 120 / 125
                    // (target / source) is flagged as an error, and equal counts are logged as
                    // transferred.
                    string DestCnt=new SqlLibrary.SqlLibrary().GetRecordValue(CloneDBConnectionString, "Select Count(*) As CNT From " + SqlBracket(TBL), "0", true);
                    string SrcCnt = new SqlLibrary.SqlLibrary().GetRecordValue(ConnectionString, "Select Count(*) As CNT From " + SqlBracket(TBL), "0", true);
                    if (Convert.ToInt32(SrcCnt) != Convert.ToInt32(DestCnt))
                        richTextBox1.Text = richTextBox1.Text + Environment.NewLine + "********* Error ***********    " + TBL + " Data Transfereed Mismatch  ( " + DestCnt + " / "+ SrcCnt + ")";
                    else  richTextBox1.Text = richTextBox1.Text + Environment.NewLine + "=======>" + DestCnt + "/" + SrcCnt + " Records Transfereed in " + TBL;

                    Application.DoEvents();
                }//if
            }
            
        }
        /// <summary>
        /// Hidden New Fy button. It checks the inputs and that the new company name is not yet
        /// registered, locks the form, creates the database and starts the job in New FY mode.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            
            if (DbaseList.Text == "")
            {
                MessageBox.Show("No Database Selected for Next Financial Year");
                return;
            }
            if (NewRegCompanyName.Text == "")
            {
                MessageBox.Show("No Name For New Financial Year Selected");
                return;
            }
       
            // Counts the registry rows that already carry the proposed company name. Any count
            // other than "0" stops here.
            string x = new SqlLibrary.SqlLibrary().GetRecordValue(RegistryConnectionString, "Select count(*) From EmsNet_Registry_LoginInfo Where CompanyName='" + SqlQuote(NewRegCompanyName.Text) + "'", "0", true);
            if (x != "0")
            {
                MessageBox.Show("Company Name Already Exist");
            }
            else
            {
                DbaseList.Enabled = false;
                NewRegCompanyName.ReadOnly = true;
                button1.Enabled = false;
                button2.Enabled = false;
                // If CREATE DATABASE fails, the form is unlocked and no job starts.
                if (CreateDbase(DbaseList.Text, false) == 0)
                {
                    UnlockControls();
                    return;
                }
                CreatNewFy = true;
                richTextBox1.Text = "";
                listBox1.Items.Clear();
                listBox2.Items.Clear();
                _ErrorCount = 0;
                backgroundWorker1.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Creates the empty target database named by NewDBName in the same folder as the source's
        /// files, with simple recovery. On success it points CloneDBConnectionString at the new
        /// database and MasterConnectionString at the source. Returns 1 on success and 0 on
        /// failure.
        /// </summary>
        public int CreateDbase(string MasterDBName,bool Clone)
        {
            string MasterConnectionString1 = "Data Source=" + _Server + ";Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";
            // Reads a physical file path of the source database from sys.master_files. Only its
            // directory is used.
            string Path = new SqlLibrary.SqlLibrary().GetRecordValue(MasterConnectionString1, "Select Physical_name FROM sys.master_files Where Database_id in (SELECT database_id FROM master.sys.databases Where Name = '" + SqlQuote(MasterDBName) + "')", "", true);
            // Keeps only the directory of the source database's file path. For example,
            // "D:\Sql_Data\Acme2223.mdf" gives "D:\Sql_Data". The new .mdf and .ldf files are
            // created in that directory.
            string Dx = System.IO.Path.GetDirectoryName(Path);
            DbaseName = NewDBName.Text;

            // Example: NewDBName Acme2324 in D:\Sql_Data gives the data file
            // D:\Sql_Data\Acme2324.mdf, growing by 1024 KB without limit, and the log file
            // D:\Sql_Data\Acme2324_log.ldf, growing by 10% up to 2048 GB. Names inside literals
            // are quoted and the database name is bracketed.
            string Sql = "CREATE DATABASE " + SqlBracket(DbaseName) + " ON  PRIMARY " + "\n" +
               "( NAME = N'" + SqlQuote(DbaseName) + "', FILENAME = N'" + SqlQuote(Dx + "\\" + DbaseName) + ".mdf' ,  MAXSIZE = UNLIMITED, FILEGROWTH = 1024KB ) " + "\n" +
               "LOG ON " + "\n" +
               "( NAME = N'" + SqlQuote(DbaseName) + "_log', FILENAME = N'" + SqlQuote(Dx + "\\" + DbaseName) + "_log.ldf'  , MAXSIZE = 2048GB , FILEGROWTH = 10%) " + "\n" +
               " COLLATE SQL_Latin1_General_CP1_CI_AS ; ALTER DATABASE " + SqlBracket(DbaseName) + " SET RECOVERY SIMPLE ;";

            int i = new SqlLibrary.SqlLibrary().ExecuteSql(MasterConnectionString1, Sql, "Go", true);
            // A failed CREATE DATABASE returns 0, and the callers stop before any copying
            // starts.
            if (i == 0) return 0;

              // Replacing the catalog name Master in the master connection string gives
              // connections to the new and the source databases. Both are set only after the
              // creation succeeded.
              CloneDBConnectionString = MasterConnectionString1.Replace("Master", DbaseName);
            MasterConnectionString = MasterConnectionString1.Replace("Master", DbaseList.Text);
            return 1;
        }

        /// <summary>
        /// Wired to both TextChanged and SelectedIndexChanged, so one change can run it twice. It
        /// only recomputes the same proposed names, so the second run changes nothing. With no
        /// database selected it does nothing.
        /// </summary>
        private void Action_TextChanged(object sender, EventArgs e)
        {
            
            if (DbaseList.Text != "")
            {
                if (RegCompanyName.Text != "")
                {
                    if (Action.Text == "Clone")
                    {
                        NewRegCompanyName.Text = RegCompanyName.Text + "_Clone";
                    }
                    else
                    {
                        NewRegCompanyName.Text = RegCompanyName.Text + "_2324";
                    }
                }
                else
                {
                    if (Action.Text == "Clone") NewRegCompanyName.Text = DbaseList.Text + "_Clone";
                    else NewRegCompanyName.Text = DbaseList.Text + "_2324";
                }
                // Same naming rule as DbaseList_TextChanged. Example for New FY: "Plant_2223"
                // becomes "Plant_2324" and then "Plant" after the cut at the first underscore.
                if (Action.Text == "Clone") NewDBName.Text = DbaseList.Text + "_Clone";
                else NewDBName.Text = DbaseList.Text.Replace("2223", "2324").Replace("2022", "2023").Split('_')[0];
            }
        }

        /// <summary>
        /// Create button, the visible entry point. It checks the selection and that the proposed
        /// company name is not yet registered, and asks for confirmation. It then locks the form,
        /// creates the database for the chosen action and starts the background job.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            if (DbaseList.Text == "")
            {
                MessageBox.Show("No Database Selected for Next Financial Year");
                return;
            }
            string x = new SqlLibrary.SqlLibrary().GetRecordValue(RegistryConnectionString, "Select count(*) From EmsNet_Registry_LoginInfo Where CompanyName='" + SqlQuote(NewRegCompanyName.Text) + "'", "0", true);
            if (x != "0")
            {
                MessageBox.Show("Company Name Already Exist");
            }
            else
            {
                // Button2 as the default makes Enter answer No.
                if (MessageBox.Show("Want to Start Creating " + Action.Text, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==DialogResult.No) return;

                DbaseList.Enabled = false;
                NewRegCompanyName.ReadOnly = true;
                button1.Enabled = false;
                button2.Enabled = false;
                Action.Enabled=false;
                DataCopy.Items.Clear();
                int x1 = 0;
                if (Action.Text=="Clone")
                {
                    x1 = CreateDbase(DbaseList.Text, true);
                    CreatNewFy = false;
                }
                else 
                {
                    // New FY needs the proposed database name to contain 2324. Otherwise x1 stays
                    // 0 and the form is unlocked below. Example: Plant_2223 proposes Plant, which
                    // is refused.
                    if(!NewDBName.Text.Contains("2324"))
                        MessageBox.Show("New Year Database (Financial Year 23-24) For the Selected Database Not Allowed");
                    else
                    {
                        MessageBox.Show("Create New Fy Flag");
                        x1 = CreateDbase(DbaseList.Text, false);
                        CreatNewFy = true;
                    }
                }
                // A refused name or a failed CREATE DATABASE gives the controls back.
                if (x1 == 0)
                {
                    UnlockControls();
                    return;
                }
                // Clears the previous run's results before the job starts. DataCopy was cleared
                // above.
                richTextBox1.Text = "";
                listBox1.Items.Clear();
                listBox2.Items.Clear();
                LeftOutFiles.Items.Clear();
                _ErrorCount = 0;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Hidden button that reruns only the New FY data copy, on the UI thread. The button is
        /// disabled during the run because TransferData calls Application.DoEvents, which could
        /// otherwise handle a second click and start a nested copy.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            button5.Enabled = false;
            TransferData(true);
            MessageBox.Show("New Fy Activated");
            button5.Enabled = true;
        }
    }
}
