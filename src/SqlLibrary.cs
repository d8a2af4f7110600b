using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SqlLibrary
{
    /// <summary>
    /// The database helper that the program's windows call for every query and script they run.
    /// Where ErrorMsg is true, a failure is also shown in a message box.
    /// </summary>
    public class SqlLibrary
    {
        /// <summary>
        /// Runs a script on one connection, one batch per separator piece, split as Form1.ExecuteSql
        /// splits it. It returns the rows that the last batch affected, and 0 on a failure.
        /// </summary>
        public int ExecuteSql(string ConnectionString, string Sql, string Seperator, bool ErrorMsg)
        {
            int Rows = 0;
            using (SqlConnection SqlConnectionObj = new SqlConnection(ConnectionString))
            {
                try
                {
                    SqlConnectionObj.Open();
                    SqlCommand SqlCommandObj = new SqlCommand();
                    SqlCommandObj.Connection = SqlConnectionObj;
                    SqlCommandObj.CommandTimeout = 300000;
                    string[] strArray = Sql.Contains(Seperator) ? Regex.Split(Sql, Seperator, RegexOptions.IgnoreCase) : new string[] { Sql };
                    foreach (string SqlItem in strArray)
                    {
                        // Empty pieces and pieces that are exactly "NONE" are not sent.
                        if (SqlItem == "" || SqlItem == "NONE") continue;
                        SqlCommandObj.CommandText = SqlItem;
                        Rows = SqlCommandObj.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorMsg) MessageBox.Show(ex.Message);
                    return 0;
                }
            }
            return Rows;
        }

        /// <summary>
        /// The first column of the first row as text, and the default where there is no row, a
        /// NULL or an error.
        /// </summary>
        public string GetRecordValue(string ConnectionString, string Sql, string DefaultValue, bool ErrorMsg)
        {
            DataTable dt = GetSqlDataTableNew(ConnectionString, Sql, ErrorMsg);
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] == DBNull.Value) return DefaultValue;
            return dt.Rows[0][0].ToString();
        }

        public DataTable GetSqlDataTable(string ConnectionString, string Sql)
        {
            return GetSqlDataTableNew(ConnectionString, Sql, true);
        }

        /// <summary>
        /// The result as a DataTable, its columns there also when no row comes back; null on an
        /// error. The parameters are sent with the query.
        /// </summary>
        public DataTable GetSqlDataTableNew(string ConnectionString, string Sql, bool ErrorMsg, params SqlParameter[] Parameters)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SqlDataAdapter SqlAdapterObj = new SqlDataAdapter(Sql, ConnectionString))
                {
                    SqlAdapterObj.SelectCommand.Parameters.AddRange(Parameters);
                    SqlAdapterObj.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                if (ErrorMsg) MessageBox.Show(ex.Message);
                return null;
            }
            return dt;
        }

        /// <summary>
        /// The setting that the file holds, as plain text; the default where there is no file or it
        /// is empty.
        /// </summary>
        public string GetConfigValueFromFile(string Path, string FileName, string DefaultValue, bool ErrorMsg)
        {
            string FilePath = System.IO.Path.Combine(Path, FileName);
            if (!File.Exists(FilePath)) return DefaultValue;
            try
            {
                string Value = File.ReadAllText(FilePath).Trim();
                return Value == "" ? DefaultValue : Value;
            }
            catch (Exception ex)
            {
                if (ErrorMsg) MessageBox.Show(ex.Message);
                return DefaultValue;
            }
        }

        /// <summary>
        /// One value of a connection string by any of its key's names ("Server" gives the Data
        /// Source).
        /// </summary>
        public string GetConnectionStringInfo(string ConnectionString, string Key)
        {
            return new SqlConnectionStringBuilder(ConnectionString)[Key].ToString();
        }
    }
}
