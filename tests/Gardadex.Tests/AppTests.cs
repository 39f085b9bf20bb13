/*
 * End-to-end tests of the feed app, run against the single app instance that UiHost starts for the
 * whole class, with Settings.Default and GardadexApp state shared between tests. Each test writes
 * a small RSS file into the app's data folder, registers it with IdentifyFeed, refreshes it and
 * waits until the items arrive. The tests then check three things: that only subscribed feeds
 * refresh, that speech output applies phonetic replacements, and that the daily digest goes out to
 * a throwaway SMTP listener on the loopback address. All app calls go through UiHost.Run, and
 * every later read relies on Run having finished its delegate before it returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Gardadex.Properties;
using Xunit;

namespace Gardadex.Tests
{
    public class AppTests
    {
        /// <summary>
        /// The string StartApp returns is used as the folder for the feed files, and the static
        /// initializer starts the app once before any test in the class runs.
        /// </summary>
        static readonly string data = UiHost.StartApp();

        /// <summary>
        /// Builds an RSS 2.0 file whose items are stamped with the current time in "r" (RFC 1123)
        /// form, then registers it by its file URI; for example, LocalFeed("subscribed", true,
        /// "One", "Two") gives items linking to .../subscribed/0 and .../subscribed/1.
        /// </summary>
        static GardadexFeed LocalFeed(string name, bool subscribe, params string[] titles)
        {
            string file = Path.Combine(data, name + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>" + name + "</title><link>http://127.0.0.1:1/</link><description>d</description>"
                + string.Concat(titles.Select((t, i) => "<item><title>" + t + "</title><link>http://127.0.0.1:1/" + name + "/" + i + "</link><description>d</description><pubDate>"
                + DateTime.UtcNow.ToString("r") + "</pubDate></item>")) + "</channel></rss>");
            GardadexFeed feed = null;
            UiHost.Run(() => feed = GardadexApp.IdentifyFeed(new Uri(file).AbsoluteUri, name, subscribe, false));
            return feed;
        }

        /// <summary>
        /// Refreshes every feed and waits until this one holds exactly count items; WaitFor's false
        /// result on timeout fails the test through Assert.True.
        /// </summary>
        static void Refresh(GardadexFeed feed, int count)
        {
            UiHost.Run(() => GardadexApp.RefreshAllFeeds());
            Assert.True(UiHost.WaitFor(() => feed.GetAllItems().Count == count));
        }

        [Fact]
        public void IdentifyFeedAddsOnceAndFindsAgain()
        {
            UiHost.Run(() =>
            {
                int before = GardadexApp.Feeds.Count;
                // Asking again for the same URL must return the same object, add only one feed to
                // the list and leave a single row in the feeds table.
                GardadexFeed first = GardadexApp.IdentifyFeed("http://127.0.0.1:1/once.xml", "Once", true, false);
                Assert.Same(first, GardadexApp.IdentifyFeed("http://127.0.0.1:1/once.xml", "Once", true, false));
                Assert.Equal(before + 1, GardadexApp.Feeds.Count);
                Assert.Single(GardadexApp.Db.FeedsTable.Select("url = 'http://127.0.0.1:1/once.xml'"));
            });
        }

        [Fact]
        public void RefreshAllFeedsRefreshesSubscribedFeeds()
        {
            // The unsubscribed feed exists, and its file has an item, before the refresh-all runs,
            // so its staying empty shows that RefreshAllFeeds passes over feeds that were
            // registered unsubscribed.
            GardadexFeed unsubscribed = LocalFeed("unsubscribed", false, "Three");
            Refresh(LocalFeed("subscribed", true, "One", "Two"), 2);
            Assert.Empty(unsubscribed.GetAllItems());
        }

        [Fact]
        public void AnnounceSpeechAppliesPhonetics()
        {
            GardadexFeed feed = LocalFeed("speech", true, "New GUI released");
            Refresh(feed, 1);
            Settings.Default.Speech_PhoneticReplacements = new[] { new PhoneticReplacement { replace = "GUI", with = "gooey" } };
            // The announcement is read back from Console.Out, so the original writer is restored
            // in finally even if the announce or the wait throws.
            TextWriter console = Console.Out;
            StringWriter spoken = new StringWriter();
            Console.SetOut(spoken);
            try
            {
                UiHost.Run(() => GardadexApp.Announce_Speech(feed.GetAllItems()));
                // The timeout result is ignored; the Assert.Contains after the restore decides the
                // test, and the 5000 ms wait covers text written after Run returns.
                SpinWait.SpinUntil(() => spoken.ToString().Contains("gooey"), 5000);
            }
            finally { Console.SetOut(console); }
            Assert.Contains("New gooey released", spoken.ToString());
        }

        [Fact]
        public void TheDailyDigestIsMailedAtTheDailyTimeTheSameDayWithTheArticlesSinceTheLast()
        {
            FeedBrowser3 window = UiHost.StartWindow();
            // Setting the last digest ten minutes back puts the article received now after it, so
            // the digest should include it.
            Settings.Default.LastDailyDigest = DateTime.Now.AddMinutes(-10);
            GardadexFeed feed = LocalFeed("digest", true, "Digest article");
            Refresh(feed, 1);
            UiHost.Run(() => feed.DailyDigest.State = true);
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint so
            // the app mails to this listener.
            TcpListener smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            Settings.Default.SmtpHost = "127.0.0.1";
            Settings.Default.SmtpPort = ((IPEndPoint)smtp.LocalEndpoint).Port;
            Task<string> mail = Task.Run(() => ReceiveMail(smtp));
            Settings.Default.EmailDailyTime = DateTime.Now.AddSeconds(2);
            Settings.Default.SendDailyDigest = true;
            System.Reflection.MethodInfo tick = typeof(FeedBrowser3).GetMethod("schedule_timer_Tick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            try
            {
                // The private timer handler is invoked through reflection again and again, with
                // 500 ms for the mail each time, until the daily time two seconds ahead has passed
                // and the digest arrives or WaitFor gives up.
                Assert.True(UiHost.WaitFor(() => { UiHost.Run(() => tick.Invoke(window, new object[] { null, EventArgs.Empty })); return mail.Wait(500); }));
                Assert.Contains("Digest article", mail.Result);
            }
            finally
            {
                // Turned off again so that later ticks in other tests send no mail to a listener
                // that is gone.
                Settings.Default.SendDailyDigest = false;
                smtp.Stop();
            }
        }

        /// <summary>
        /// A one-client SMTP responder. It greets with 220, answers 354 to DATA and 250 to
        /// everything else, and collects the lines up to a lone "." as the message. It answers 221
        /// and stops on QUIT, and it also stops if the client closes first, returning whatever it
        /// collected.
        /// </summary>
        static string ReceiveMail(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                StreamReader r = new StreamReader(client.GetStream());
                StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                StringBuilder body = new StringBuilder();
                bool inData = false;
                w.WriteLine("220 localhost");
                for (string line; (line = r.ReadLine()) != null; )
                {
                    if (inData && line == ".") { inData = false; w.WriteLine("250 OK"); }
                    else if (inData) body.AppendLine(line);
                    else if (line.StartsWith("DATA")) { inData = true; w.WriteLine("354 Go on"); }
                    else if (line.StartsWith("QUIT")) { w.WriteLine("221 Bye"); break; }
                    else w.WriteLine("250 OK");
                }
                return body.ToString();
            }
        }
    }
}
