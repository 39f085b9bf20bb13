using System;
using System.Windows.Forms;
using csExWB;
using IfacesEnumsStructsClasses;
using LapDog.LiveObjects;
using Gardadex.UserControls;

namespace Gardadex
{
    /// <summary>
    /// A browser tab of the main window: the browser control with an ad strip below it.
    /// </summary>
    public partial class BrowserPane : Form
    {
        /// <summary>
        /// True while a pane is loading a page.
        /// </summary>
        public static readonly Live<bool> IsBusy = new Live<bool>(false);

        private string url = null;
        private bool passive = false;
        private bool verified = true;

        public GardadexFeed TargetFeed;
        public GardadexItem TargetItem;

        public BrowserPane()
        {
            InitializeComponent();
            adPane.Visible = adPane.Enabled = Properties.Settings.Default.AdMode;
            cEXWB1.TextSize = (TextSizeWB)Properties.Settings.Default.BrowserTextSize;
        }

        public cEXWB Browser { get { return cEXWB1; } }
        public AdPane AdPane { get { return adPane; } }
        public MdiTabControl.TabPage TabPage { get { return (MdiTabControl.TabPage)Tag; } }
        public bool Docked { get { return !TopLevel; } }
        public string UrlString { get { return url ?? "about:blank"; } }
        public Uri Url { get { return GardadexApp.CreateUri(UrlString); } }

        public bool IsSummaryPage
        {
            get { return TargetFeed != null && Url == GardadexApp.CreateUri(GardadexApp.TempFolder + "feed" + TargetFeed.Id + ".html"); }
        }

        public void Navigate(GardadexItem item)
        {
            Navigate(item.Link, item.Title, true, false, false);
            TargetFeed = item.ParentFeed;
            TargetItem = item;
        }

        /// <summary>
        /// A passive pane only keeps the address and title; it loads them when it is shown.
        /// </summary>
        public void Navigate(string url, string title, bool verified, bool passive, bool newTab)
        {
            this.url = url;
            Text = title;
            TargetItem = null;
            this.passive = passive;
            this.verified = verified;
            if (!passive) cEXWB1.Navigate(url);
        }

        /// <summary>
        /// Unloads the page to free memory; it is loaded again when the tab is shown.
        /// </summary>
        public void MakePassive()
        {
            if (passive) return;
            passive = true;
            cEXWB1.Navigate("about:blank");
        }

        private void BrowserPane_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && passive)
            {
                passive = false;
                cEXWB1.Navigate(UrlString);
            }
        }

        private void BrowserPane_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (TargetFeed != null && TargetFeed.Tab == this) TargetFeed.Tab = null;
        }

        private void cEXWB1_BeforeNavigate2(object sender, BeforeNavigate2EventArgs e)
        {
            if (!e.istoplevel || passive) return;
            url = e.url;
            IsBusy.State = true;
        }

        private void cEXWB1_DocumentComplete(object sender, DocumentCompleteEventArgs e)
        {
            IsBusy.State = false;
            if (!passive && !string.IsNullOrEmpty(cEXWB1.DocumentTitle)) Text = cEXWB1.DocumentTitle;
            // An address typed by the user that turns out to be a feed is opened as a feed.
            if (!verified && !passive && IsFeed(cEXWB1.DocumentSource))
            {
                verified = true;
                GardadexApp.MainWindow.NavigateFeed(UrlString, Text, true);
            }
        }

        static bool IsFeed(string source)
        {
            try { return Array.IndexOf(new[] { "rss", "feed", "RDF" }, RssLibrary.RssDocument.FromXml(source).DocumentElement.LocalName) >= 0; }
            catch (Exception) { return false; }
        }

        private void cEXWB1_NewWindow3(object sender, NewWindow3EventArgs e)
        {
            e.Cancel = true;
            GardadexApp.MainWindow.Navigate(e.url, e.url, true);
        }
    }
}
