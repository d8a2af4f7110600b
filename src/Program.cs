/*
 * Starts the application with a login form. If that form yields a user, a second form runs with
 * the server and pilot connection strings, the user and the version taken from the login.
 */
using System;
using System.Windows.Forms;

namespace CloneDatabase
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string ServerDbase = @"Data Source=db.example;Initial Catalog = VCloudServer; user id = sa; password=<password>";
            string PilotDbase = @"Data Source=db.example;Initial Catalog = VCloudServer_PilotDB; user id = sa; password=<password>";
            // The server string is replaced with the value SqlLibrary returns from Server.Sys in
            // the startup folder, with the hard-coded string passed in; the pilot string is never
            // replaced.
            ServerDbase = new SqlLibrary.SqlLibrary().GetConfigValueFromFile(Application.StartupPath, "Server.Sys", ServerDbase, true);


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Login frmLogin = new Login();
            frmLogin.UpgradeServerConnSTR = ServerDbase;

            Application.Run(frmLogin);
            
            // Application.Run returns only after the login form closes, so User holds whatever the
            // form set before it closed.
            if (frmLogin.User != string.Empty)
            {
                UpgradeSubmission frmUpgradeSubmission = new UpgradeSubmission();

                frmUpgradeSubmission.UpgradeServerConnSTR = ServerDbase;
                frmUpgradeSubmission.Developer = frmLogin.User;
                frmUpgradeSubmission._AppVersion = frmLogin._Version;
                frmUpgradeSubmission.PilotDbase = PilotDbase;
                
                Application.Run(frmUpgradeSubmission);
            }


        }
    }
}
