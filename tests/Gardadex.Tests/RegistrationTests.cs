/*
 * Tests license handling against the running app. With no key, the main window reports that the
 * copy is not licensed. A signed key file that fails verification is refused and deleted. A
 * pending unlock and a registration request both end in a refusal from a local license server. The
 * static constructor opens the main window and starts that server on port 51700 once, before any
 * test in the class runs.
 */
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Windows.Forms;
using Gardadex.Properties;
using Gardadex.Registration;
using Xunit;

namespace Gardadex.Tests
{
    public class RegistrationTests
    {
        static RegistrationTests()
        {
            UiHost.StartWindow();
            LicenseServer.Program.Start(51700);
        }

        /// <summary>
        /// Reads a private instance field by name through reflection. It throws if no such field
        /// exists on the owner's type.
        /// </summary>
        static object Private(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void WithoutAKeyTheCopyIsNotLicensed()
        {
            UiHost.Run(() =>
            {
                Assert.False(LicenseKey.Verified);
                Assert.Equal("Not Licensed", ((ToolStripLabel)Private(GardadexApp.MainWindow, "licensed_label")).Text);
            });
        }

        [Fact]
        public void AKeyThatDoesNotVerifyIsRefusedAndRemoved()
        {
            string key = Path.Combine(GardadexApp.GlobalDataPath, "Licenses", "FeedBeast.key.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(key));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Key><SerialNo>" + LicenseKey.MacAddress + "</SerialNo></Key>");
            // The key carries a well-formed enveloped signature made with a newly generated RSA
            // key over the serial number. The test expects Verify to return false and remove the
            // file.
            SignedXml signed = new SignedXml(doc) { SigningKey = new RSACryptoServiceProvider() };
            Reference reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            doc.DocumentElement.AppendChild(signed.GetXml());
            doc.Save(key);
            bool verified = true;
            UiHost.Run(() => verified = LicenseKey.Verify());
            Assert.False(verified);
            Assert.False(File.Exists(key));
        }

        [Fact]
        public void TheLicenceServiceRefusesKeysAndUnlocks()
        {
            FeedBrowser3 window = GardadexApp.MainWindow;
            UiHost.Run(() =>
            {
                Settings.Default.UnlockPending = true;
                Settings.Default.InvoiceId = "INV-1";
                // The private timer handler is invoked directly with null arguments. It finishes
                // later, so the wait outside Run polls until UnlockPending is cleared and then
                // expects InvoiceId to be null.
                typeof(FeedBrowser3).GetMethod("unlock_timer_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, null });
            });
            Assert.True(UiHost.WaitFor(() => !Settings.Default.UnlockPending));
            Assert.Null(Settings.Default.InvoiceId);

            RegistrationDialog dialog = null;
            UiHost.Run(() =>
            {
                dialog = GardadexApp.RegistrationDialog;
                dialog.Show();
                dialog.ShowPane("RequestUnlock");
                dialog.NextButton.PerformClick();
            });
            Label waiting = (Label)dialog.Controls.Find("waiting_label", true)[0];
            // The refusal arrives later, so the label text is polled. If the wait times out, the
            // label's current text becomes the failure message.
            Assert.True(UiHost.WaitFor(() => waiting.Text.Contains("can't seem to find the right license")), waiting.Text);
            UiHost.Run(() => dialog.Hide());
        }
    }
}
