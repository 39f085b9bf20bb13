/*
 * Loads a signed XML license file from the application's global data folder and checks its
 * signature against a built-in RSA public key. It also requires the license's serial number to
 * equal this machine's MacAddress string and the key not to have expired. Verified lazily creates
 * a shared Live<bool> flag under a lock and runs Verify, which can only set that flag true. The
 * loaded document stays in a static field read by the Key/... accessors, so they return null until
 * Verify has loaded a file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using LapDog.LiveObjects;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using Gardadex.Properties;
using Gardadex.Interop;

namespace Gardadex.Registration
{
    static class LicenseKey
    {
        /// <summary>
        /// keyDir ends with a backslash so keyPath is plain concatenation; Install creates this
        /// folder when it is missing.
        /// </summary>
        private static readonly string keyDir = GardadexApp.GlobalDataPath + @"\Licenses\";
        private static readonly string keyPath = keyDir + @"FeedBeast.key.xml";

        /// <summary>
        /// Replaced on each Verify call before the signature check, so the accessors reflect the
        /// file on disk even when verification failed.
        /// </summary>
        private static XmlDocument doc;
        private static object verifyLock = new object();
        private static Live<bool> verified;
        public static Live<bool> Verified
        {
            get
            {
                lock (verifyLock)
                {
                    // The first access creates the flag and runs Verify; Verify's own lock on
                    // verifyLock does not block because a thread can re-enter a lock it already
                    // holds.
                    if (null == verified)
                    {
                        verified = new Live<bool>(false);
                        Verify();
                    }
                    return verified;
                }
            }
        }

        public static bool AllowAction { get { return Verified.State; } }

        public static string KeyId { get { return GetNodeText("Key/KeyId"); } }
        public static string Product { get { return GetNodeText("Key/Product"); } }
        public static string License { get { return GetNodeText("Key/License"); } }
        public static string Registrant { get { return GetNodeText("Key/Registrant"); } }
        public static string SerialNo { get { return GetNodeText("Key/SerialNo"); } }

        public static DateTime? Purchased { get { return GetNodeDate("Key/Purchased"); } }
        public static DateTime? Issued { get { return GetNodeDate("Key/Issued"); } }
        public static DateTime? Expires { get { return GetNodeDate("Key/Expires"); } }

        /// <summary>
        /// Compares against today's date at midnight, so a key expiring today still counts for that
        /// whole day; a missing or unparsable Expires means no expiry.
        /// </summary>
        public static bool HasExpired { get { DateTime? exp = Expires; return null != exp && exp < DateTime.Today; } }

        private static string GetNodeText(string xpath)
        {
            if (null == doc || !doc.HasChildNodes)
                return null;
            // A path that matches nothing makes SelectSingleNode return null, and the resulting
            // exception is caught and turned into null.
            try { return doc.SelectSingleNode(xpath).InnerText; }
            catch { return null; }
        }

        private static DateTime? GetNodeDate(string xpath)
        {
            if (null == doc || !doc.HasChildNodes)
                return null;
            // DateTime.Parse uses the current culture's date format; any parse failure yields
            // null.
            try { return DateTime.Parse(doc.SelectSingleNode(xpath).InnerText); }
            catch { return null; }
        }

        public static bool Verify()
        {
            lock (verifyLock)
            {
                if (!File.Exists(keyPath))
                    return false;

                if (null == verified)
                    verified = new Live<bool>(false);
                try
                {
                    doc = new XmlDocument();
                    doc.Load(keyPath);

                    RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider();
                    rsaKey.FromXmlString("<RSAKeyValue><Modulus>kyRkCJ30Ysh90dbImX11zjr2h6KZVb6fsS/99I4X4CUJV6ZjhEb0Vrr9FybqYwXXCuRy09XCXgLIBv2B7nHI0qfOTlKZu8G3JRbEuEA+RAdGuCitxJTAsSkvnswGB1L9i9XvxbTht+tseqcLaiSe6xgdbUM0DRXyN0WD5A+vlAM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

                    SignedXml sig = new SignedXml(doc);
                    // Exactly one Signature element is accepted; zero or several return false at
                    // once, skipping the delete and prompt below.
                    XmlNodeList nodeList = doc.GetElementsByTagName("Signature");
                    if (nodeList.Count != 1)
                        return false;
                    XmlElement sigElem = (XmlElement)nodeList[0];
                    sig.LoadXml(sigElem);
                    // Only a document signed with the private half of the embedded key, and left
                    // unedited since, passes here.
                    bool isVerified = sig.CheckSignature(rsaKey);
                    if (isVerified)
                    {
                        string serialNo = SerialNo, macAddr = MacAddress;
                        // For example, a SerialNo of "00:1A:2B:3C:4D:5E" passes only where
                        // MacAddress is exactly that string, and only while the key has not
                        // expired; success also clears the pending unlock and payment settings.
                        if (!string.IsNullOrEmpty(serialNo) && !string.IsNullOrEmpty(macAddr) && serialNo == macAddr && !HasExpired)
                        {
                            Settings.Default.UnlockPending = false;
                            Settings.Default.InvoiceId = null;
                            Settings.Default.PaymentUrl = null;
                            verified.State = true;
                        }
                    }
                }
                catch
                {
                    // Load or parse exceptions return false without deleting the file or
                    // prompting.
                    return false;
                }
                // A false flag here means the file loaded but failed the signature, machine or
                // expiry check, so it is deleted and the user is offered the registration dialog.
                if (!(bool)verified)
                {
                    File.Delete(keyPath);
                    if (MessageBox.Show("This license key will not work for this computer. Please contact " +
                        "Brightmoor Labs if this is in error, or purchase a valid license " +
                        "to unlock this copy of FeedBeast™. Would you like to purchase a new license now?",
                        "Please purchase your copy of FeedBeast™", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        GardadexApp.ShowRegistrationDialog(false);
                    }
                }
                return (bool)verified;
            }
        }

        public static void Install(string keyXml)
        {
            try
            {
                if (!Directory.Exists(keyDir))
                    Directory.CreateDirectory(keyDir);

                // Overwrites any existing key without checking its content; the flag changes only
                // when Verify next runs.
                StreamWriter trialLicense = File.CreateText(keyPath);
                trialLicense.Write(keyXml);
                trialLicense.Close();
            }
            catch
            {
                MessageBox.Show("Unable to install key file. The file may be in use by another process. " +
                    "Close all other processes and reselect “Purchase this Application” from the Service menu.");
            }
        }

        public static void Uninstall()
        {
            FileSystem.DeleteFile(keyPath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            // Resetting the shared flag makes Verified and AllowAction report false at once.
            verified.State = false;
        }

        private static string macAddress;
        public static string MacAddress
        {
            get
            {
                // Computed once and cached for the life of the process.
                if (null == macAddress)
                {
                    IntPtr ptrAdapterAddresses;
                    ptrAdapterAddresses = default(IntPtr);
                    // Starts with a 100-byte buffer; if the call returns 111, the buffer is
                    // reallocated to the size the call wrote into ulSize and the call is repeated.
                    uint ulSize = 100;
                    ptrAdapterAddresses = Marshal.AllocHGlobal(100);
                    uint ret = Win32.GetAdaptersAddresses(0, 0, IntPtr.Zero, ptrAdapterAddresses,
                        ref ulSize);
                    if (ret == 111)
                    {
                        Marshal.FreeHGlobal(ptrAdapterAddresses);
                        ptrAdapterAddresses = Marshal.AllocHGlobal((int)ulSize);
                        ret = Win32.GetAdaptersAddresses(0, 0, IntPtr.Zero, ptrAdapterAddresses,
                            ref ulSize);
                    }
                    IP_Adapter_Addresses adapterAddresses = new IP_Adapter_Addresses();
                    // Only the first adapter in the list is read: its first six PhysicalAddress
                    // bytes become uppercase hex pairs joined by colons, such as
                    // "00:1A:2B:3C:4D:5E".
                    for (var pAddresses = ptrAdapterAddresses; pAddresses != IntPtr.Zero;)
                    {
                        Marshal.PtrToStructure(pAddresses, adapterAddresses);
                        StringBuilder addressString = new StringBuilder(6 * 2 + 5);
                        for (int i = 0; i < 6; ++i)
                        {
                            addressString.AppendFormat("{0:X2}", adapterAddresses.PhysicalAddress[i]);
                            if (i < 5)
                                addressString.Append(":");
                        }
                        macAddress = addressString.ToString();
                        return macAddress;
                    }
                }
                return macAddress;
            }
        }
    }
}
