// Stand-in for the csExWB web browser control: loads file and http pages without rendering them
// and shows the page's title and address.
namespace csExWB
{
    using IfacesEnumsStructsClasses;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public class BeforeNavigate2EventArgs : CancelEventArgs
    {
        public string url;
        public bool istoplevel;
    }

    public class NewWindow3EventArgs : CancelEventArgs
    {
        public string url;
    }

    public class AllowFocusChangeEventArgs : CancelEventArgs
    {
    }

    public class NavigateComplete2EventArgs : EventArgs
    {
        public string url;
    }

    public class DocumentCompleteEventArgs : EventArgs
    {
        public string url;
        public bool istoplevel;
    }

    public class TitleChangeEventArgs : EventArgs
    {
        public string title;
    }

    public class StatusTextChangeEventArgs : EventArgs
    {
        public string text;
    }

    public delegate void BeforeNavigate2EventHandler(object sender, BeforeNavigate2EventArgs e);
    public delegate void NewWindow3EventHandler(object sender, NewWindow3EventArgs e);
    public delegate void AllowFocusChangeEventHandler(object sender, AllowFocusChangeEventArgs e);
    public delegate void NavigateComplete2EventHandler(object sender, NavigateComplete2EventArgs e);
    public delegate void DocumentCompleteEventHandler(object sender, DocumentCompleteEventArgs e);
    public delegate void TitleChangeEventHandler(object sender, TitleChangeEventArgs e);
    public delegate void StatusTextChangeEventHandler(object sender, StatusTextChangeEventArgs e);

    public class cEXWB : UserControl
    {
        private int serial;

        public event BeforeNavigate2EventHandler BeforeNavigate2;
        public event NewWindow3EventHandler NewWindow3;
        public event AllowFocusChangeEventHandler AllowFocusChange;
        public event NavigateComplete2EventHandler NavigateComplete2;
        public event DocumentCompleteEventHandler DocumentComplete;
        public event TitleChangeEventHandler TitleChange;
        /// <summary>Raised with the reason when a page fails to load.</summary>
        public event StatusTextChangeEventHandler StatusTextChange;

        public bool Border3DEnabled { get; set; }
        public string DocumentSource { get; set; }
        public string DocumentTitle { get; set; }
        public bool DownloadActiveX { get; set; }
        public bool DownloadFrames { get; set; }
        public bool DownloadImages { get; set; }
        public bool DownloadJava { get; set; }
        public bool DownloadScripts { get; set; }
        public bool DownloadSounds { get; set; }
        public bool DownloadVideo { get; set; }
        public string FileDownloadDirectory { get; set; }
        public string LocationUrl { get; set; }
        public object ObjectForScripting { get; set; }
        public bool OffLine { get; set; }
        public bool RegisterAsBrowser { get; set; }
        public bool RegisterAsDropTarget { get; set; }
        public bool RegisterForInternalDragDrop { get; set; }
        public bool ScrollBarsEnabled { get; set; }
        public bool SendSourceOnDocumentCompleteWBEx { get; set; }
        public bool Silent { get; set; }
        public TextSizeWB TextSize { get; set; }
        public bool UseInternalDownloadManager { get; set; }
        public int WBDOCDOWNLOADCTLFLAG { get; set; }
        public DOCHOSTUIDBLCLK WBDOCHOSTUIDBLCLK { get; set; }
        public int WBDOCHOSTUIFLAG { get; set; }

        public cEXWB()
        {
            this.ResizeRedraw = true;
            this.BackColor = Color.White;
        }

        public void Navigate(string url)
        {
            BeforeNavigate2EventArgs e = new BeforeNavigate2EventArgs { url = url, istoplevel = true };
            if (this.BeforeNavigate2 != null)
            {
                this.BeforeNavigate2(this, e);
            }
            if (!e.Cancel)
            {
                this.LoadPage(url);
            }
        }

        public new void Refresh()
        {
            this.LoadPage(this.LocationUrl);
        }

        public void Stop()
        {
            this.serial++;
        }

        /// <summary>
        /// Reads a file or downloads an http page; a later Navigate or Stop discards a pending one.
        /// </summary>
        private async void LoadPage(string url)
        {
            int mine = ++this.serial;
            string source = "", error = null;
            try
            {
                if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    using (WebClient client = new WebClient())
                    {
                        // Unlike the real control, whose Download* flags decide whether frames,
                        // images, scripts and the like are fetched, this stub ignores those
                        // properties and only ever fetches the page text itself.
                        source = await client.DownloadStringTaskAsync(url);
                    }
                }
                else if (url != "about:blank")
                {
                    source = File.ReadAllText(url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (mine != this.serial || this.IsDisposed)
            {
                return;
            }
            Match title = Regex.Match(source, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            this.LocationUrl = url;
            this.DocumentSource = source;
            this.DocumentTitle = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : (error ?? url);
            this.Invalidate();
            if (error != null && this.StatusTextChange != null)
            {
                this.StatusTextChange(this, new StatusTextChangeEventArgs { text = error });
            }
            if (this.NavigateComplete2 != null)
            {
                this.NavigateComplete2(this, new NavigateComplete2EventArgs { url = url });
            }
            if (this.TitleChange != null)
            {
                this.TitleChange(this, new TitleChangeEventArgs { title = this.DocumentTitle });
            }
            if (this.DocumentComplete != null)
            {
                this.DocumentComplete(this, new DocumentCompleteEventArgs { url = url, istoplevel = true });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, this.DocumentTitle + "\n" + this.LocationUrl, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }

        public void SaveAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Web page (*.html)|*.html" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, this.DocumentSource);
                }
            }
        }

        /// <summary>
        /// Unlike the real control, which captures the rendered page, this stub's image holds only
        /// what its OnPaint draws: the title and address as text on the background colour.
        /// </summary>
        public void SaveBrowserImage(string path, PixelFormat pixelFormat, ImageFormat format)
        {
            using (Bitmap image = new Bitmap(this.Width, this.Height, pixelFormat))
            {
                this.DrawToBitmap(image, this.ClientRectangle);
                image.Save(path, format);
            }
        }

        /// <summary>Returns the URL= line of an Internet shortcut (.url) file.</summary>
        public static string ResolveInternetShortCut(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(4);
                }
            }
            return "";
        }

        // Printing, spelling and favorites need a rendering engine; the stand-in does nothing.
        public void Print2() { }
        public void PrintPreview() { }
        public void PageSetup() { }
        public void Spell() { }
        /// <summary>
        /// Saves the page's address as an Internet shortcut where the user picks.
        /// </summary>
        public void AddToFavorites()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Internet shortcut (*.url)|*.url", FileName = this.DocumentTitle + ".url" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, "[InternetShortcut]\r\nURL=" + this.LocationUrl + "\r\n");
                }
            }
        }
        public void OrganizeFavorites() { }
    }
}
