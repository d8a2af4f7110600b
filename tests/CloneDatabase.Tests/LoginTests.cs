using System.Windows.Forms;
using Xunit;

namespace CloneDatabase.Tests
{
    [Collection("StandIn")]
    public class LoginTests
    {
        [Fact]
        public void SignsInOnlyAKnownUnblockedUserWithTheRightPassword()
        {
            using (MessageBoxes Boxes = new MessageBoxes())
            {
                Login Form = new Login { UpgradeServerConnSTR = StandIn.Connection("VCloudServer") };
                Form.Show();
                TextBox User = (TextBox)Form.Controls.Find("UserName", true)[0], Password = (TextBox)Form.Controls.Find("Password", true)[0];
                Button Login = (Button)Form.Controls.Find("button1", true)[0];

                User.Text = "admin";
                Password.Text = "wrong";
                Login.PerformClick();
                User.Text = "blocked";
                Password.Text = "blocked";
                Login.PerformClick();
                // Pumps the message loop so the MessageBoxes timer can record and answer both
                // boxes, failing after two minutes.
                Boxes.Until(() => Boxes.Texts.Count == 2);
                Assert.Equal(new[] { "Invalid User Name/Password. Try Again", "User Blocked. Contact Administrator" }, Boxes.Texts);
                Assert.Equal("", Form.User);
                Assert.True(Form.Visible);

                User.Text = "admin";
                Password.Text = "admin";
                Login.PerformClick();
                Assert.Equal("admin", Form.User);
                Assert.False(Form.Visible);
                Assert.Equal("2303.30.11", Form._Version);
            }
        }
    }
}
