/*
 * Gathers the program's outward services as static helpers: speech, HTML building, update checks,
 * crash reports, the daily digest mail and importing subscriptions. Text to be spoken first passes
 * through the phonetic replacements in settings and then reaches the one shared voice, which
 * queues it asynchronously; Speaking is kept current by stream handlers that Init attaches. Feed
 * summary pages and the digest both build each article with ItemHtml and wrap the result with
 * HtmlWrapBodyForSummary, so they share one layout. The digest reads the items table directly over
 * its own connection, while summary pages go through the feed's own queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using SpeechLib;

using Gardadex.Properties;

namespace Gardadex
{
    static partial class GardadexApp
    {
        #region Speech

        /// <summary>
        /// One voice shared by every caller, so a purge from any caller also cuts off whatever
        /// another caller queued.
        /// </summary>
        public static SpVoice Voice = new SpVoice();
        /// <summary>
        /// Set and cleared by the StartStream and EndStream handlers attached in Init; it stays
        /// false until Init has run.
        /// </summary>
        public static bool Speaking;

        public static void SpeakString(string text, bool purge)
        {
            // Each replacement matches only as a whole word and ignores case, because the escaped
            // text is framed by word boundaries. For example, replace "RSS" with "R S S" turns
            // "rss feed" into "R S S feed" but leaves "rsss" alone. Entries with an empty replace
            // are skipped, a null with deletes the word, and replacements run in list order, so a
            // later one sees the output of earlier ones.
            if (Settings.Default.Speech_PhoneticReplacements != null)
                foreach (PhoneticReplacement r in Settings.Default.Speech_PhoneticReplacements)
                    if (!string.IsNullOrEmpty(r.replace))
                        text = Regex.Replace(text, @"\b" + Regex.Escape(r.replace) + @"\b", r.with ?? "", RegexOptions.IgnoreCase);
            SpeakWithoutPhonetics(text, purge);
        }

        public static void SpeakWithoutPhonetics(string text, bool purge)
        {
            // The async flag makes the call return at once; with purge, anything queued or playing
            // is dropped first, otherwise this text waits behind it.
            Voice.Speak(text, SpeechVoiceSpeakFlags.SVSFlagsAsync | (purge ? SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak : SpeechVoiceSpeakFlags.SVSFDefault));
        }

        /// <summary>Speaks the titles of the articles whose feeds announce incoming articles.</summary>
        public static void Announce_Speech(List<GardadexItem> items)
        {
            // Null entries are skipped, and titles are queued without purging, so each is spoken
            // in turn.
            foreach (GardadexItem item in items)
                if (item != null && (bool)item.ParentFeed.AnnounceArticles)
                    SpeakString(item.Title, false);
        }

        public static void StopSpeaking()
        {
            // An empty string spoken with the purge flag clears the queue and stops the current
            // speech without saying anything new.
            Voice.Speak("", SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }

        #endregion

        #region Html

        public static string HtmlEncode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        public static Uri CreateUri(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri : new Uri("http://" + url);
        }

        static string ItemHtml(string title, string link, string description, object published)
        {
            // Link and title are encoded, but description goes in as it is so its markup renders.
            // Published is written with its default text, so a null or DBNull prints nothing.
            return "<div class=\"item\"><h3><a href=\"" + HtmlEncode(link) + "\">" + HtmlEncode(title) + "</a></h3><small>"
                + published + "</small><div>" + description + "</div></div>\n";
        }

        /// <summary>The body of a feed's summary page: its new articles, or all when newOnly is false.</summary>
        public static string GenerateHtml(GardadexFeed feed, bool newOnly)
        {
            StringBuilder html = new StringBuilder("<h1>" + HtmlEncode(feed.Title) + "</h1>\n");
            // New items come newest first by published date; otherwise the order is whatever
            // GetAllItems returns.
            foreach (GardadexItem item in newOnly ? feed.Query("is_new = 1", "published desc") : feed.GetAllItems())
                html.Append(ItemHtml(item.Title, item.Link, item.Description, item.Published));
            return html.ToString();
        }

        /// <summary>title is expected HTML-encoded; the page is laid out in NewspaperColumns columns.</summary>
        public static string HtmlWrapBodyForSummary(string body, string title)
        {
            // The column count goes straight from settings into the CSS, so changing
            // NewspaperColumns reflows every summary page and digest.
            return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><title>" + title
                + "</title><style>body { font-family: Tahoma, sans-serif; font-size: 9pt; column-count: " + Settings.Default.NewspaperColumns
                + "; } .item { margin-bottom: 1em; }</style></head><body>\n" + body + "</body></html>";
        }

        #endregion

        #region Services

        /// <summary>
        /// Reads &lt;version number="…" url="…" beta="true|false"&gt;message&lt;/version&gt; from UpdateUrl.
        /// </summary>
        public static void CheckForUpdatesManual()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Only WebException is caught below; malformed XML or an unparsable number
                // attribute throws out of this method.
                doc.LoadXml(new WebClient().DownloadString(Settings.Default.UpdateUrl));
                XmlElement v = doc.DocumentElement;
                // Version compares field by field, so 1.10 counts as newer than 1.9.
                if (new Version(v.GetAttribute("number")) > kVersion)
                    MainWindow.NewVersionAvailable(v.InnerText, v.GetAttribute("url"), v.GetAttribute("beta") == "true", true);
                else
                    MessageBox.Show("FeedBeast™ is up to date.", "Check for Updates");
            }
            catch (WebException x)
            {
                MessageBox.Show("The update server could not be reached: " + x.Message, "Check for Updates");
            }
        }

        public static void SubmitCrashReport(Exception x)
        {
            // The upload runs asynchronously and no completion handler is attached, so its outcome
            // is never observed here.
            new WebClient().UploadStringAsync(new Uri(Settings.Default.CrashReportUrl), x.ToString());
        }

        /// <summary>Mails the articles received in [from, to) of the feeds in the daily digest.</summary>
        public static void SendDailyDigest(DateTime from, DateTime to)
        {
            StringBuilder body = new StringBuilder();
            using (SqlCeConnection conn = Db.CreateConnection())
            {
                foreach (GardadexFeed feed in FeedsList)
                {
                    if (feed.Deleted || !(bool)feed.DailyDigest) continue;
                    SqlCeDataAdapter adapter = new SqlCeDataAdapter();
                    // The half-open range lets back-to-back calls, such as midnight to midnight on
                    // consecutive days, count each item once; an item received exactly at to falls
                    // into the next digest.
                    adapter.SelectCommand = new SqlCeCommand("select * from items where feed_id = @feed_id and received >= @from and received < @to order by received", conn);
                    adapter.SelectCommand.Parameters.AddWithValue("@feed_id", feed.Id);
                    adapter.SelectCommand.Parameters.AddWithValue("@from", from);
                    adapter.SelectCommand.Parameters.AddWithValue("@to", to);
                    System.Data.DataTable items = new System.Data.DataTable();
                    adapter.Fill(items);
                    // A feed with nothing in range adds no heading; the mail is still sent when
                    // every feed is empty, just with an empty body.
                    if (items.Rows.Count == 0) continue;
                    body.Append("<h2>" + HtmlEncode(feed.Title) + "</h2>\n");
                    foreach (DataRow row in items.Rows)
                        body.Append(ItemHtml(row["title"] as string, row["link"] as string, row["description"] as string, row["published"]));
                }
            }
            string subject = "FeedBeast Daily Digest " + to.ToShortDateString();
            // Sender and recipient are both the configured address, and the subject is encoded
            // before it becomes the page title, as the wrapper expects.
            MailMessage mail = new MailMessage(Settings.Default.EmailAddress, Settings.Default.EmailAddress, subject, HtmlWrapBodyForSummary(body.ToString(), HtmlEncode(subject)));
            mail.IsBodyHtml = true;
            // Send is synchronous, so an SMTP failure throws to the caller.
            new SmtpClient(Settings.Default.SmtpHost, Settings.Default.SmtpPort).Send(mail);
        }

        /// <summary>Subscribes to the feeds of the Google account that are not known yet.</summary>
        public static void SynchronizeGoogleFeeds()
        {
            string[] urls = new Google.ReaderService().GetSubscriptionUrls();
            // Each URL goes through IdentifyFeed with subscribe set and no refresh, so known feeds
            // become subscribed and new rows are added without being fetched.
            foreach (string url in urls)
                IdentifyFeed(url, null, true, false);
            // The balloon appears only when the account listed no subscriptions at all.
            if (urls.Length == 0)
                MainWindow.BalloonError("Google synchronization", "Your Google account has no feed subscriptions, so nothing was imported.", FeedBrowser3.BalloonClickAction.ShowGoogleServices);
        }

        #endregion
    }
}
