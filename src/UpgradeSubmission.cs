namespace CloneDatabase
{
    /// <summary>
    /// The window that Program opens after sign-in: Form1, the clone and new financial year tool,
    /// with the values that Program hands it.
    /// </summary>
    public class UpgradeSubmission : Form1
    {
        public string UpgradeServerConnSTR = string.Empty;
        public string Developer = string.Empty;
        public string _AppVersion = string.Empty;
        public string PilotDbase = string.Empty;
    }
}
