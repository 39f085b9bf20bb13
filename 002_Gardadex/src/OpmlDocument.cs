using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace Gardadex
{
    /// <summary>
    /// XmlDocument bound to one file path: ImportFeeds reads subscriptions from it and ExportFeeds
    /// writes them to it.
    /// </summary>
    class OpmlDocument : XmlDocument
    {
        private string fileName;

        public OpmlDocument(string fileName)
        {
            // The path is kept so that a later Load or Save works on the same file.
            this.fileName = fileName;
        }

        //import feeds from an OPML document
        public void ImportFeeds()
        {
            //do not resolve external entities in the imported file
            this.XmlResolver = null;

            //load the opml document data
            this.Load(fileName);

            //get a list of all feeds defined in the document
            XmlNodeList outlines = this.SelectNodes("//outline[@type='rss']");

            //loop through the outline nodes
            try
            {
                //show the wait cursor
                GardadexApp.MainWindow.Cursor = Cursors.WaitCursor;

                //suppress indexing while we add new feed data to the database
                GardadexApp.BeginLoadFeeds();

                // Only outlines with type="rss" are visited. The XPath searches at any depth, so
                // feeds nested inside grouping outlines are found too.
                foreach (XmlNode outline in outlines)
                {
                    //the feed url and name
                    string feedUrl = outline.Attributes["xmlUrl"].InnerText;
                    // Both xmlUrl and text must be present on the outline. A missing attribute
                    // throws here and ends the import.
                    string feedName = outline.Attributes["text"].InnerText;

                    //if we are already subscribed to the feed, skip it
                    GardadexFeed feed = GardadexApp.GetFeedFromUrl(feedUrl);
                    // Feeds are matched by URL. An existing subscription is left as it is,
                    // including its title.
                    if (feed == null)
                    {
                        feed = GardadexApp.IdentifyFeed(feedUrl, feedName, true, false);
                        // The title from the file replaces the one IdentifyFeed produced.
                        feed.Title = outline.Attributes["text"].InnerText;
                    }
                }
            }
            finally
            {
                //reactivate indexing
                GardadexApp.EndLoadFeeds();

                //restore the arrow cursor
                GardadexApp.MainWindow.Cursor = null;
            }
        }

        //export all current feeds to an opml document
        public void ExportFeeds(List<GardadexFeed> feedsList)
        {
            //create the document node
            this.AppendChild(CreateXmlDeclaration("1.0", "UTF-8", null));

            //create the opml node
            XmlElement opmlNode = CreateElement("opml");
            opmlNode.SetAttribute("version", "1.0");
            this.AppendChild(opmlNode);

            //create the header node
            XmlNode headNode = opmlNode.AppendChild(CreateElement("head"));

            //add the title node
            XmlNode titleNode = headNode.AppendChild(CreateElement("title"));
            titleNode.AppendChild(CreateTextNode("FeedBeast™ Exported Feeds"));

            //add the date-created node
            XmlNode dateCreatedNode = headNode.AppendChild(CreateElement("dateCreated"));
            // Local time in the current culture's long date format, so the text depends on the
            // machine's locale.
            dateCreatedNode.AppendChild(CreateTextNode(DateTime.Now.ToLongDateString()));

            //create the body node
            XmlNode bodyNode = opmlNode.AppendChild(CreateElement("body"));

            //create the feeds outline node
            XmlElement feedsNode = (XmlElement)bodyNode.AppendChild(CreateElement("outline"));
            // All exported feeds sit under this one parent outline. ImportFeeds still finds them
            // because its XPath searches at any depth.
            feedsNode.SetAttribute("text", "FeedBeast™ Feeds");

            //add all the feeds to the opml document
            foreach (GardadexFeed feed in feedsList)
            {
                // Only feeds with updates allowed are written, so unsubscribed feeds are left out
                // of the file.
                if ((bool)feed.AllowUpdates)
                {
                    XmlElement feedNode = (XmlElement)feedsNode.AppendChild(CreateElement("outline"));
                    // type="rss" is what ImportFeeds selects on, so without it an exported file
                    // would import nothing.
                    feedNode.SetAttribute("type", "rss");
                    feedNode.SetAttribute("text", feed.Title);
                    feedNode.SetAttribute("xmlUrl", feed.Url);
                }
            }

            // Overwrites any existing file at fileName.
            this.Save(fileName);
        }
    }
}
