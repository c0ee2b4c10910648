using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace winmo_hyves.Tests
{
    public class LoginTests : Harness
    {
        private void SignIn(Login login, string username, string password)
        {
            // Post rather than Ui: the button can open a modal message box, and Post lets the test
            // go on to close it.
            Post(() =>
            {
                Field<TextBox>(login, "textBox1").Text = username;
                Field<TextBox>(login, "textBox2").Text = password;
                Field<Button>(login, "manilaButton1").PerformClick();
            });
        }

        [Test]
        public void WithoutConfigLoginWritesATokenThatTheApiAccepts()
        {
            StartProgram();
            SignIn(WaitFor("the login window", () => Find<Login>()), "jan", "welkom01");
            WaitFor("the ten entries", () => Ui(() => Shown(List(main)).Count == 10 ? main : null));

            XmlDocument config = new XmlDocument();
            config.Load(Config);
            // The stored token is encrypted with Main's passphrase, so it is read back through
            // DecryptString before comparing.
            Assert.AreEqual("jan-access-token", Main.DecryptString(config.SelectSingleNode("/config/userinfo/token").InnerText, Main.ConfigPassphrase));
            Assert.AreEqual("1", config.SelectSingleNode("/config/userinfo/userid").InnerText);
            Assert.AreEqual(2, Texts(Open("Pings")).Count);
        }

        [Test]
        public void EmptyFieldsAndAWrongPasswordAreRefusedAndWriteNoConfig()
        {
            StartProgram();
            Login login = WaitFor("the login window", () => Find<Login>());
            SignIn(login, "jan", "");
            Assert.AreEqual("Alle velden moeten ingevuld zijn.", CloseMessage(login));
            SignIn(login, "jan", "fout");
            StringAssert.Contains("(403) Forbidden", CloseMessage(login));
            FileAssert.DoesNotExist(Config);
            Assert.AreSame(login, Find<Login>());

            SignIn(login, "jan", "welkom01");
            WaitFor("the ten entries", () => Ui(() => Shown(List(main)).Count == 10 ? main : null));
        }
    }
}
