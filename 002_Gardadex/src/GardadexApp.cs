/*
 * Starts the program and holds the shared state that every window reaches through static members.
 * Main first tries to hand its argument to an instance already running; otherwise Init sets the
 * sync context, temp folder and recovery marker and sends database loading to its own thread,
 * CreateWindows builds the splash, main window and popup, and the message loop runs until the main
 * window closes. After the loop, settings are saved, the database thread disposed and the recovery
 * marker deleted, so a marker found at the next start means the last run never got that far. Feeds
 * is keyed by database id; dialogs are created on first use and again after disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;

using Lapdog.CodeBlocks;

using Gardadex.Dialogs;
using Gardadex.Forms;
using Gardadex.Properties;
using Gardadex.Registration;

namespace Gardadex
{
    /// <summary>
    /// The program's start and the services every window calls.
    /// </summary>
    static partial class GardadexApp
    {
        /// <summary>
        /// Read from this assembly and compared with the published number in CheckForUpdatesManual.
        /// </summary>
        public static readonly Version kVersion = typeof(GardadexApp).Assembly.GetName().Version;
        public static readonly Font kPlainFont = new Font("Tahoma", 8.25F);
        public static readonly Font kChineseFont = new Font("SimSun", 9F);

        /// <summary>
        /// Folder of the executable; this member hides System.IO.Path inside the class, which is
        /// why the calls below spell out System.IO.Path in full.
        /// </summary>
        public static readonly string Path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// Set by Init under the user's application data folder; RecoveryFile and TempFolder are
        /// built from it, so neither works before Init.
        /// </summary>
        public static string GlobalDataPath;
        public static string TempFolder;

        /// <summary>
        /// Assigned only inside the block that Init sends to DbThread, so it is null until that
        /// block has run.
        /// </summary>
        public static GardadexDb Db;
        public static BlockThread DbThread;
        public static CodeBlock dbInitBlock;
        /// <summary>
        /// Keyed by the feed row's id; filled by the database loading block and by IdentifyFeed.
        /// </summary>
        public static Dictionary<int, GardadexFeed> Feeds = new Dictionary<int, GardadexFeed>();

        public static FeedBrowser3 MainWindow;
        public static NotifyPopup NotifyWindow;
        public static Form splash;
        public static ControlWindow control;
        public static SoundPlayer welcome_sound = new SoundPlayer(Properties.Resources.welcome_sound);
        /// <summary>
        /// Created in Init on the UI thread before any window exists.
        /// </summary>
        public static SynchronizationContext GlobalContext;
        /// <summary>
        /// Set only by Exit, just before the main window is closed.
        /// </summary>
        public static bool Exiting;
        /// <summary>
        /// True when the marker from an earlier run was still present at startup, meaning that run
        /// never reached the end of Main.
        /// </summary>
        public static bool Recovering;

        /// <summary>
        /// Marker file written with the current time at start and deleted only after the message
        /// loop ends normally.
        /// </summary>
        static string RecoveryFile { get { return System.IO.Path.Combine(GlobalDataPath, "running"); } }

        [STAThread]
        static void Main(string[] args)
        {
            // A second instance returns here before it touches the data folder, the database or
            // any window.
            if (HandToFirstInstance(args)) return;

            Application.EnableVisualStyles();
            Init(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Gardadex"));
            CreateWindows();
            // Attached after the windows exist because the handler goes through MainWindow;
            // UI-thread exceptions reach it instead of the default WinForms error dialog.
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { MainWindow.HandleException(e.Exception); };
            Application.Run(MainWindow);

            // Runs only after the message loop ends, that is, after the main window has closed.
            Settings.Default.Save();
            DbThread.Dispose();
            File.Delete(RecoveryFile);
        }

        /// <summary>
        /// Shows the splash screen when asked for, then creates the main window and the popup.
        /// </summary>
        public static void CreateWindows()
        {
            splash = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen, Size = new Size(300, 80), Text = "FeedBeast™" };
            splash.Controls.Add(new Label { Text = "FeedBeast™ is loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            // The splash is always built, but it is shown only when the setting asks for it.
            if (Settings.Default.ShowSplashScreen) splash.Show();

            // Built after the splash is shown, so the splash stays on screen while these
            // constructors run.
            MainWindow = new FeedBrowser3();
            NotifyWindow = new NotifyPopup();
        }

        /// <summary>
        /// Runs on the UI thread: opens the data folder and starts loading the database on the DB
        /// thread; dbInitBlock finishes once Db and Feeds are ready.
        /// </summary>
        public static void Init(string dataPath)
        {
            GlobalContext = new WindowsFormsSynchronizationContext();
            GlobalDataPath = dataPath;
            // Ends with a separator, so a file name can be appended directly.
            TempFolder = System.IO.Path.Combine(dataPath, "Temp") + System.IO.Path.DirectorySeparatorChar;
            Directory.CreateDirectory(TempFolder);
            // Must be read before ResetRecoveryAgent, which writes the marker and would otherwise
            // make it always appear present.
            Recovering = File.Exists(RecoveryFile);
            ResetRecoveryAgent();

            // Speaking follows the voice's stream events, so it reflects actual playback rather
            // than queued calls.
            Voice.StartStream += delegate { Speaking = true; };
            Voice.EndStream += delegate { Speaking = false; };

            DbThread = new BlockThread("Database");
            // Db and the Feeds entries are created inside this block on DbThread, not on the UI
            // thread; the block is kept in dbInitBlock.
            dbInitBlock = DbThread.New(new BasicBlock(() =>
            {
                Db = new GardadexDb(GlobalDataPath, "Gardadex.sdf", "");
                // The indexer assignment never throws, so a repeated id overwrites the earlier
                // entry.
                foreach (DataRow row in Db.FeedsTable.Rows)
                    Feeds[(int)row["id"]] = new GardadexFeed(row);
            })).Invoke();
        }

        /// <summary>
        /// The first instance listens on the loopback port; a later one passes its URL (or a plain
        /// bring-to-front) to it and returns true.
        /// </summary>
        static bool HandToFirstInstance(string[] args)
        {
            Hashtable props = new Hashtable();
            props["port"] = Settings.Default.RemotingPort;
            props["bindTo"] = "127.0.0.1";
            try
            {
                // Creating the server channel binds the port; if it is already taken, the
                // resulting SocketException is read as another instance already running.
                ChannelServices.RegisterChannel(new TcpServerChannel(props, null), false);
                RemotingServices.Marshal(new RemoteListener(), "RemoteListener");
                return false;
            }
            catch (SocketException)
            {
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                RemoteListener first = (RemoteListener)Activator.GetObject(typeof(RemoteListener),
                    "tcp://127.0.0.1:" + Settings.Default.RemotingPort + "/RemoteListener");
                // Only the first argument is passed on, as a channel to add; with no arguments,
                // the first instance is only brought to the front.
                if (args.Length > 0) first.AddChannel(args[0]);
                else first.BringToFront();
                return true;
            }
        }

        public static void Exit()
        {
            // Set before Close, so handlers that run while the window closes can see it.
            Exiting = true;
            MainWindow.Close();
        }

        public static void Log(string text)
        {
            System.Diagnostics.Trace.WriteLine(text);
        }

        public static void ResetRecoveryAgent()
        {
            // Rewrites the marker with the current time; Init calls it once at start.
            File.WriteAllText(RecoveryFile, DateTime.Now.ToString());
        }

        public static void PurgeMemory()
        {
            GC.Collect();
            // Blocks until the finalizers of the objects just collected have run.
            GC.WaitForPendingFinalizers();
        }

        public static bool RunAtStartup { get { return Settings.Default.RunAtStartup; } }
        public static bool CloseToTray { get { return Settings.Default.CloseToTray; } }

        #region Feeds

        /// <summary>A fresh list, so callers may sort it or delete feeds while looping.</summary>
        public static List<GardadexFeed> FeedsList { get { return Feeds.Values.ToList(); } }

        /// <summary>
        /// Counts feeds whose AllowUpdates is true, copying the feed list on every read.
        /// </summary>
        public static int NumSubscribed { get { return FeedsList.Count(f => (bool)f.AllowUpdates); } }

        public static void BeginLoadFeeds() { Db.FeedsTable.BeginUpdate(); }
        public static void EndLoadFeeds() { Db.FeedsTable.EndUpdate(); }

        public static GardadexFeed GetFeedFromUrl(string url)
        {
            // Exact, case-sensitive match on the URL string; returns null when no feed matches.
            return Feeds.Values.FirstOrDefault(f => f.Url == url);
        }

        /// <summary>
        /// Returns the known feed with this URL or adds a row for a new one (subscribed when
        /// subscribe is set); refresh updates it at once.
        /// </summary>
        public static GardadexFeed IdentifyFeed(string url, string title, bool subscribe, bool refresh)
        {
            GardadexFeed feed = GetFeedFromUrl(url);
            // A known URL never gets a second row; at most its subscribe flag changes.
            if (feed == null)
            {
                using (SqlCeConnection conn = Db.CreateConnection())
                {
                    SqlCeCommand cmd = new SqlCeCommand("insert into feeds (url, title, added, allow_updates) values (@url, @title, @added, @allow_updates)", conn);
                    cmd.Parameters.AddWithValue("@url", url);
                    // A null title is stored as DBNull, and added records local time.
                    cmd.Parameters.AddWithValue("@title", (object)title ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@added", DateTime.Now);
                    cmd.Parameters.AddWithValue("@allow_updates", subscribe);
                    cmd.ExecuteNonQuery();

                    SqlCeDataAdapter adapter = new SqlCeDataAdapter();
                    // The inserted row is read back by URL to learn the id the database assigned.
                    adapter.SelectCommand = new SqlCeCommand("select * from feeds where url = @url", conn);
                    adapter.SelectCommand.Parameters.AddWithValue("@url", url);
                    System.Data.DataTable added = new System.Data.DataTable();
                    adapter.Fill(added);

                    // The feed is registered before its row joins the table, so table listeners find it.
                    DataRow row = Db.FeedsTable.NewRow();
                    // ItemArray copies values by position, so both tables must have the same
                    // column order.
                    row.ItemArray = added.Rows[0].ItemArray;
                    feed = Feeds[(int)row["id"]] = new GardadexFeed(row);
                    Db.FeedsTable.Rows.Add(row);
                    // Marks the row unchanged, so it is not treated as a pending insert of a row
                    // that is already in the database.
                    row.AcceptChanges();
                }
            }
            else if (subscribe)
                feed.AllowUpdates.State = true;

            // Applies to new and known feeds alike.
            if (refresh) feed.cmd_Update.Execute();
            return feed;
        }

        public static void RefreshAllFeeds()
        {
            RefreshAllFeeds(false);
        }

        /// <summary>Refreshes the subscribed feeds, or every feed when all is set.</summary>
        public static void RefreshAllFeeds(bool all)
        {
            // FeedsList is a copy, so feeds can be added or removed while updates are started.
            foreach (GardadexFeed feed in FeedsList)
                if (all || (bool)feed.AllowUpdates)
                    feed.cmd_Update.Execute();
        }

        /// <summary>Runs the database cleanup in the background without showing its dialog.</summary>
        public static void CleanUpFeeds()
        {
            CleaningDialog.CleanUpAsync();
        }

        public static List<GardadexItem> RecentArticles
        {
            get
            {
                List<GardadexItem> items = new List<GardadexItem>();
                foreach (GardadexFeed feed in FeedsList)
                    items.AddRange(feed.Query("is_new = 1", "received desc"));
                return items;
            }
        }

        public static void ShowRecentArticles()
        {
            // Cleared first, so the popup shows only the current set and none of the items from an
            // earlier showing.
            NotifyWindow.ClearItems();
            NotifyWindow.Show(RecentArticles);
        }

        #endregion

        #region Dialogs

        static OptionsDialog optionsDialog;
        static CleaningDialog cleaningDialog;
        static WatchwordsDialog watchwordsDialog;
        static Phonetics phoneticsDialog;
        static RegistrationDialog registrationDialog;
        static WelcomeDialog welcomeDialog;
        static CreditsDialog creditsDialog;
        static AdOptions adOptions;

        /// <summary>Creates the form on first use and again after it was disposed.</summary>
        static T Once<T>(ref T form) where T : Form, new()
        {
            // A disposed form, such as one closed after Show, cannot be shown again, so a new one
            // replaces it; the ref lets this one helper update each backing field.
            if (form == null || form.IsDisposed) form = new T();
            return form;
        }

        public static OptionsDialog OptionsDialog { get { return Once(ref optionsDialog); } }
        public static CleaningDialog CleaningDialog { get { return Once(ref cleaningDialog); } }
        public static WatchwordsDialog WatchwordsDialog { get { return Once(ref watchwordsDialog); } }
        public static Phonetics PhoneticsDialog { get { return Once(ref phoneticsDialog); } }
        public static RegistrationDialog RegistrationDialog { get { return Once(ref registrationDialog); } }
        public static WelcomeDialog WelcomeDialog { get { return Once(ref welcomeDialog); } }
        public static CreditsDialog CreditsDialog { get { return Once(ref creditsDialog); } }
        public static AdOptions AdOptions { get { return Once(ref adOptions); } }

        /// <summary>
        /// Checks the field directly, because asking through the property would create the dialog.
        /// </summary>
        public static bool IsWelcomeDialogInstantiated { get { return welcomeDialog != null && !welcomeDialog.IsDisposed; } }
        public static bool CreditsDialogInstantiated { get { return creditsDialog != null && !creditsDialog.IsDisposed; } }

        /// <summary>checkStatus opens the unlock page for a placed order; otherwise the purchase page.</summary>
        public static void ShowRegistrationDialog(bool checkStatus)
        {
            RegistrationDialog.ShowDialog(MainWindow, checkStatus ? "Unlock" : "Welcome");
        }

        #endregion

        #region Windows

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            // Goes through the SetForegroundWindow that FeedBrowser3 exposes.
            return FeedBrowser3.SetForegroundWindow(hWnd);
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(HandleRef hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static void OpenUrl(string url)
        {
            // Process.Start with a URL hands it to the shell, which opens it in the registered
            // default handler.
            System.Diagnostics.Process.Start(url);
        }

        public static string DefaultBrowserPath
        {
            get
            {
                // Reads the default value of the http open command key: an empty string when the
                // key is missing, null when that value is not a string. The value is a command
                // line, possibly quoted and with arguments, not a bare path.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
                    return key == null ? "" : key.GetValue(null) as string;
            }
        }

        #endregion
    }
}
