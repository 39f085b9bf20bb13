/*
 * Banner strip that hosts an embedded browser showing a single ad page and reloads it every 30
 * seconds. Links clicked in the ad are not followed inside the strip. Top-level navigations to
 * other addresses and new-window requests are cancelled and handed to the main window instead. A
 * Hide ads link appears while the mouse is over the strip and opens the ad options dialog.
 */
namespace Gardadex.UserControls
{
    using csExWB;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AdPane : UserControl
    {
        private IContainer components;
        private cEXWB cEXWB1;
        private BrowserPane browserPane;
        /// <summary>
        /// Ticks every 30000 ms. It is started in the constructor, so the first ad load waits for
        /// the first tick unless RefreshAd is called sooner.
        /// </summary>
        private Timer refresh_timer;
        private LinkLabel adNote_link;

        private void adNote_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GardadexApp.AdOptions.ShowDialog();
        }

        private void AdPane_MouseEnter(object sender, EventArgs e)
        {
            this.adNote_link.Visible = true;
        }

        private void AdPane_MouseLeave(object sender, EventArgs e)
        {
            this.adNote_link.Visible = false;
        }

        /// <summary>
        /// Always cancels, so the banner never takes keyboard focus from the rest of the window.
        /// </summary>
        private void cEXWB1_AllowFocusChange(object sender, AllowFocusChangeEventArgs e)
        {
            e.Cancel = true;
        }

        private void cEXWB1_BeforeNavigate2(object sender, BeforeNavigate2EventArgs e)
        {
            // Only the ad page and about:blank are allowed to load here, and about:blank is what
            // Reset loads.
            if ((e.istoplevel && (e.url != "http://ads.vendor.example/ad.aspx")) && (e.url != "about:blank"))
            {
                e.Cancel = true;
                GardadexApp.MainWindow.Navigate(e.url, e.url, true, false, true);
            }
        }

        /// <summary>
        /// Pop-ups opened by the ad go to the main window instead.
        /// </summary>
        private void cEXWB1_NewWindow3(object sender, NewWindow3EventArgs e)
        {
            e.Cancel = true;
            GardadexApp.MainWindow.Navigate(e.url, e.url, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.refresh_timer = new Timer(this.components);
            this.adNote_link = new LinkLabel();
            this.cEXWB1 = new cEXWB();
            base.SuspendLayout();
            this.refresh_timer.Interval = 30000;
            this.refresh_timer.Tick += new EventHandler(this.refresh_timer_Tick);
            this.adNote_link.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.adNote_link.AutoSize = true;
            this.adNote_link.LinkBehavior = LinkBehavior.HoverUnderline;
            this.adNote_link.LinkColor = SystemColors.GrayText;
            this.adNote_link.Location = new Point(687, 49);
            this.adNote_link.Margin = new Padding(2, 0, 2, 0);
            this.adNote_link.Name = "adNote_link";
            this.adNote_link.Size = new Size(41, 11);
            this.adNote_link.TabIndex = 1;
            this.adNote_link.TabStop = true;
            this.adNote_link.Text = "Hide ads";
            this.adNote_link.LinkClicked += new LinkLabelLinkClickedEventHandler(this.adNote_label_LinkClicked);
            this.cEXWB1.Border3DEnabled = false;
            this.cEXWB1.Dock = DockStyle.Fill;
            this.cEXWB1.DocumentSource = "<HTML><HEAD></HEAD>\r\n<BODY></BODY></HTML>";
            this.cEXWB1.DocumentTitle = "";
            this.cEXWB1.DownloadActiveX = true;
            this.cEXWB1.DownloadFrames = true;
            this.cEXWB1.DownloadImages = true;
            this.cEXWB1.DownloadJava = true;
            this.cEXWB1.DownloadScripts = true;
            this.cEXWB1.DownloadSounds = true;
            this.cEXWB1.DownloadVideo = true;
            this.cEXWB1.FileDownloadDirectory = @"C:\Documents and Settings\User\My Documents\";
            this.cEXWB1.Location = new Point(0, 0);
            this.cEXWB1.LocationUrl = "about:blank";
            this.cEXWB1.Margin = new Padding(2, 3, 2, 3);
            this.cEXWB1.Name = "cEXWB1";
            this.cEXWB1.ObjectForScripting = null;
            this.cEXWB1.OffLine = false;
            this.cEXWB1.RegisterAsBrowser = false;
            this.cEXWB1.RegisterAsDropTarget = false;
            this.cEXWB1.RegisterForInternalDragDrop = true;
            this.cEXWB1.ScrollBarsEnabled = false;
            this.cEXWB1.SendSourceOnDocumentCompleteWBEx = false;
            this.cEXWB1.Silent = false;
            this.cEXWB1.Size = new Size(728, 60);
            this.cEXWB1.TabIndex = 0;
            this.cEXWB1.Text = "cEXWB1";
            this.cEXWB1.TextSize = IfacesEnumsStructsClasses.TextSizeWB.Medium;
            this.cEXWB1.UseInternalDownloadManager = false;
            this.cEXWB1.WBDOCDOWNLOADCTLFLAG = 0x70;
            this.cEXWB1.WBDOCHOSTUIDBLCLK = IfacesEnumsStructsClasses.DOCHOSTUIDBLCLK.DEFAULT;
            this.cEXWB1.WBDOCHOSTUIFLAG = 0x4000c;
            this.cEXWB1.AllowFocusChange += new AllowFocusChangeEventHandler(this.cEXWB1_AllowFocusChange);
            this.cEXWB1.MouseLeave += new EventHandler(this.AdPane_MouseLeave);
            this.cEXWB1.MouseEnter += new EventHandler(this.AdPane_MouseEnter);
            this.cEXWB1.BeforeNavigate2 += new BeforeNavigate2EventHandler(this.cEXWB1_BeforeNavigate2);
            this.cEXWB1.NewWindow3 += new NewWindow3EventHandler(this.cEXWB1_NewWindow3);
            base.AutoScaleDimensions = new SizeF(5f, 11f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.adNote_link);
            base.Controls.Add(this.cEXWB1);
            this.Font = new Font("Tahoma", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Margin = new Padding(2, 3, 2, 3);
            base.Name = "AdPane";
            base.Size = new Size(728, 60);
            base.MouseEnter += new EventHandler(this.AdPane_MouseEnter);
            base.MouseLeave += new EventHandler(this.AdPane_MouseLeave);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void refresh_timer_Tick(object sender, EventArgs e)
        {
            // Skips the tick when the control is disposed or disabled, or when the main window is
            // closed.
            if (!base.IsDisposed && (base.Enabled && GardadexApp.MainWindow.WindowOpen))
            {
                // Any exception from the check or the refresh is swallowed. The timer keeps
                // running and tries again on the next tick.
                try
                {
                    // A docked pane refreshes only while it is the main window's current browser
                    // pane, so docked panes that are not in front do not reload.
                    if (((this.browserPane == null) || !this.browserPane.Docked) || (GardadexApp.MainWindow.CurrentBrowserPane == this.browserPane))
                    {
                        this.RefreshAd();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reloads in place when the browser is already on the ad page, and otherwise navigates to
        /// it, for example after Reset has left it on about:blank.
        /// </summary>
        public void RefreshAd()
        {
            if (this.cEXWB1.LocationUrl == "http://ads.vendor.example/ad.aspx")
            {
                this.cEXWB1.Refresh();
            }
            else
            {
                this.cEXWB1.Navigate("http://ads.vendor.example/ad.aspx");
            }
        }

        public void Reset()
        {
            this.cEXWB1.Navigate("about:blank");
        }

        public AdPane(BrowserPane parent)
        {
            this.InitializeComponent();
            this.browserPane = parent;
            this.refresh_timer.Start();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
    }
}
