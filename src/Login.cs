using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CloneDatabase
{
    /// <summary>
    /// The sign-in window that Program runs first. User stays empty until a user signs in.
    /// </summary>
    public partial class Login : Form
    {
        public string UpgradeServerConnSTR = string.Empty;
        public string User = string.Empty;
        public string _Version = "2303.30.11";

        public Login()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The user must match by name and password in the user table of UpgradeServerConnSTR,
            // and must not be blocked.
            DataTable dt = new SqlLibrary.SqlLibrary().GetSqlDataTableNew(UpgradeServerConnSTR, "Select BlockUser From EmsNet_Dbase_User Where UserName=@UserName and DefaultPassword=@Password", true,
                new SqlParameter("@UserName", UserName.Text), new SqlParameter("@Password", Password.Text));
            if (dt == null) return;
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Invalid User Name/Password. Try Again");
                return;
            }
            if (Convert.ToBoolean(dt.Rows[0]["BlockUser"]))
            {
                MessageBox.Show("User Blocked. Contact Administrator");
                return;
            }
            User = UserName.Text;
            Close();
        }
    }
}
