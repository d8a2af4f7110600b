using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CloneDatabase.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/) on a port of the tests' own, with the schema and the
    /// sample loaded, and points the program's Connection.Sys at it.
    /// </summary>
    public class StandIn : IDisposable
    {
        public const string Server = "127.0.0.1,14339";
        public const string Master = "Data Source=" + Server + ";Initial Catalog=Master;user id=sa;password=YOUR_PASSWORD";
        readonly Process Process;

        public StandIn()
        {
            string Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(Root, "stubs"))) Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            string Dll = Directory.GetFiles(Path.Combine(Root, "stubs/SqlServer/bin"), "SqlServerStandIn.dll", SearchOption.AllDirectories).First();
            Process = Process.Start(new ProcessStartInfo("dotnet", "\"" + Dll + "\" --port 14339 \"" + Root + "/src/Schema.sql\" \"" + Root + "/stubs/Sample.sql\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Contains("listening", Process.StandardOutput.ReadLine());
            Clean();
            File.WriteAllText(Path.Combine(Application.StartupPath, "Connection.Sys"), Master);
        }

        public void Dispose()
        {
            Process.Kill();
            Clean();
        }

        /// <summary>Removes the setting and the jobs' log files that the tests leave beside the test host.</summary>
        static void Clean()
        {
            foreach (string File in Directory.GetFiles(Application.StartupPath, "Acme*_Log.txt").Append(Path.Combine(Application.StartupPath, "Connection.Sys")))
                System.IO.File.Delete(File);
        }

        public static string Connection(string Db)
        {
            return Master.Replace("Master", Db);
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandIn> { }

    /// <summary>
    /// Answers the program's message boxes as a user would (Yes, else OK) and keeps their texts.
    /// </summary>
    public class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        readonly System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer { Interval = 20 };

        public MessageBoxes()
        {
            Timer.Tick += (s, e) =>
            {
                foreach (Form Box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Texts.Add((string)Box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Box));
                    Box.DialogResult = Box.Controls.OfType<Button>().Any(b => b.Text.Contains("Yes")) ? DialogResult.Yes : DialogResult.OK;
                }
            };
            Timer.Start();
        }

        /// <summary>Runs the message loop until the condition holds, for at most two minutes.</summary>
        public void Until(Func<bool> Condition)
        {
            DateTime End = DateTime.Now.AddMinutes(2);
            while (!Condition() && DateTime.Now < End)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(Condition(), "Timed out; messages: " + string.Join(" | ", Texts));
        }

        public void Dispose()
        {
            Timer.Dispose();
        }
    }
}
