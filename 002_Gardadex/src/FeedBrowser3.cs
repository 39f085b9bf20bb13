/*
 * Declares the fields, constants and native imports of the main application window, a Windows
 * Forms form whose code is split across partial-class parts. The designer-created members cover
 * the notification-area icon and its menu, the menu bar, the address and favorites toolbars, split
 * panes, list viewers, several timers, file dialogs and two file system watchers, all of which
 * live as long as the form. The instance fields hold navigation history, search modules,
 * new-version notice text, display toggles wrapped in Live<bool>, and per-session flags; most
 * start out null, false or zero until other code assigns them. Dispose releases the components
 * container and then hands off to the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using gma.System.Windows;
using LapDog.LiveObjects;
using Gardadex.com.feedbeast.www;
using XPTable.Models;
using Gardadex;

namespace Gardadex {
	public partial class FeedBrowser3 : Form {
		#region Constants
		/// <summary>
		/// Being private and const, this text is fixed at compile time and readable only inside
		/// this class.
		/// </summary>
		private const string plea = "Brightfield Labs is a privately owned full-time small business whose sole means of income is the software we write. By purchasing your copy of FeedBeast™, you are helping to support future development efforts and ensuring the continued update and support of this and other great products!";
		#endregion  // Constants

		#region Designer-Created Members
        /// <summary>
        /// Container of components owned by the form. Dispose disposes it along with everything it
        /// holds, and it can be null, which is why Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread through the message loop and
        /// can touch controls directly. It fires only while Enabled is true and the message loop is
        /// pumping.
        /// </summary>
        private System.Windows.Forms.Timer schedule_timer;
        private System.Windows.Forms.ContextMenuStrip tray_menu;
        private System.Windows.Forms.ToolStripMenuItem openGardadexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutFeedBeastToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem refreshFeedsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showRecentArticlesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        /// <summary>
        /// A NotifyIcon stays in the notification area until it is hidden or disposed, so it has to
        /// be released with the form or a stale icon can linger until the mouse passes over it.
        /// </summary>
        private System.Windows.Forms.NotifyIcon tray_icon;
        /// <summary>
        /// BackgroundWorker runs DoWork on a thread-pool thread. Its ProgressChanged and
        /// RunWorkerCompleted events come back through the synchronization context captured when
        /// RunWorkerAsync is called, which is the UI thread when it is started from the form.
        /// </summary>
        private System.ComponentModel.BackgroundWorker tray_worker;
        /// <summary>
        /// For these file dialogs, ShowDialog blocks until the dialog closes, and FileName is
        /// meaningful only when the call returns DialogResult.OK.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog importOpml_dialog;
        private System.Windows.Forms.SaveFileDialog exportOpml_dialog;
        private System.Windows.Forms.MenuStrip menuBar;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllTabsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem savePageAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem importDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem articleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem watchwordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem generalOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedBeastLiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailNotificationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databaseCleanupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportABugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem suggestAFeatureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem purchaseThisApplicationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutTheAuthorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem showWelcomeScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whatsNewInThisVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem feedBeastHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testPopupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendDailyDigestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unloadTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tearOffFirstTabToolStripMenuItem;
        /// <summary>
        /// The four mode buttons are separate ToolStripButtons, so their Checked states are
        /// independent; nothing in their type makes them mutually exclusive unless handlers keep
        /// them in step.
        /// </summary>
        private System.Windows.Forms.ToolStripButton listMode_button;
        private System.Windows.Forms.ToolStripButton browserMode_button;
        private System.Windows.Forms.ToolStripButton altMode_button;
        private System.Windows.Forms.ToolStripButton dualMode_button;
        private System.Windows.Forms.ToolStrip addressBar;
        private System.Windows.Forms.ToolStripSplitButton feedBack_button;
        private System.Windows.Forms.ToolStripSplitButton feedForward_button;
        private System.Windows.Forms.ToolStripTextBox address_textBox;
        private System.Windows.Forms.ToolStripButton feedMe_button;
        private System.Windows.Forms.ToolStripButton search_button;
        private System.Windows.Forms.ToolStripTextBox search_textBox;
        private LiveSplitContainer liveSplitContainer1;
        private LiveSplitContainer liveSplitContainer2;
        private FeedViewer feedListViewer1;
        private LiveSplitContainer liveSplitContainer3;
        private ItemListViewer itemListViewer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripDropDownButton searchModules_menu;
        private System.Windows.Forms.ContextMenuStrip search_menuStrip;
        private System.Windows.Forms.ToolStripMenuItem getDefaultBrowserPathToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alternateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullBrowserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullListToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem showFeedsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bookmarksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem browserTextSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savePageAsBitmapToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog snapshot_dialog;
        private System.Windows.Forms.ToolStripMenuItem showFavoritesBarToolStripMenuItem;
        /// <summary>
        /// Unless SynchronizingObject is set, FileSystemWatcher raises its events on thread-pool
        /// threads. A single file save can also raise several Changed events, so handlers for
        /// either watcher must tolerate repeats.
        /// </summary>
        private System.IO.FileSystemWatcher favorites_watcher;
        private System.IO.FileSystemWatcher plugins_watcher;
        private System.Windows.Forms.ToolStripMenuItem speechSynthesisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem announceRecentArticlesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopSpeakingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem comingSoonToolStripMenuItem;
        /// <summary>
        /// Like schedule_timer, cleanup_timer, unlock_timer and purge_timer are Windows Forms
        /// timers, so a long-running Tick handler on any of them stalls the whole window.
        /// </summary>
        private System.Windows.Forms.Timer cleanup_timer;
        private System.Windows.Forms.ToolStripMenuItem phoneticReplacementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSearchBarToolStripMenuItem;
        private System.Windows.Forms.ToolStrip favoritesBar;
        private System.Windows.Forms.ToolStripMenuItem showAddressBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel feedBeastLogo;
        private System.Windows.Forms.ToolStripMenuItem testBrowserUrlToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem testHtmlDecodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parseDateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dbScalarTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testHtmlEncodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testLoadHtmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showArticlesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem powerTipsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem videoTutorialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getLicensesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getSerialNumberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyPublicKeyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unregisterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testSqlStringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testUnlockSuccessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkOrderStatusToolStripMenuItem;
        private System.Windows.Forms.Timer unlock_timer;
        private System.Windows.Forms.ToolStripLabel licensed_label;
        private System.Windows.Forms.ContextMenuStrip back_menu;
        private System.Windows.Forms.ContextMenuStrip forward_menu;
        private System.Windows.Forms.ToolStripMenuItem checkSpellingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshScheduleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manuallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripLabel every_label;
        private System.Windows.Forms.ToolStripMenuItem every5MinutesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem minutesToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem hourToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hoursToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hoursToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hoursToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hoursToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem knownIssuesToolStripMenuItem;
        private System.Windows.Forms.Timer purge_timer;
        private ToolStripMenuItem fakeCrashToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem feedBeastForumsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem bugsToolStripMenuItem;
        private ToolStripMenuItem suggestionsToolStripMenuItem;
        private ToolStripMenuItem praiseToolStripMenuItem;
        private ToolStripMenuItem criticismToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem helpDeskToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem upcomingFeaturesToolStripMenuItem;
        private ToolStripMenuItem programmerQuestionsToolStripMenuItem;
        private ToolStripMenuItem chineseTestToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem advancedOptionsToolStripMenuItem;
        private ToolStripMenuItem openChatToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem technicalSupportToolStripMenuItem;
        private ToolStripMenuItem adSettingsToolStripMenuItem;
        private ToolStripMenuItem clearSelectedFeedToolStripMenuItem;
        private ToolStripMenuItem passifyBackgroundTabsToolStripMenuItem;
        private ToolStripMenuItem youTubeNewsAndPoliticsToolStripMenuItem;
        private ToolStripMenuItem googleServicesToolStripMenuItem;
        private ToolStripMenuItem synchronizeGoogleFeedsToolStripMenuItem;
        private ToolStripMenuItem showNewArticlesToolStripMenuItem;
        private ToolTip donation_popUp;
        /// <summary>
        /// Declared internal rather than private, so any type in this assembly can reach the hook
        /// directly.
        /// </summary>
        internal UserActivityHook keyboardHook;

        /// <summary>
        /// Shell export that opens the organize-favorites dialog owned by hWnd and rooted at
        /// lpszRootFolder. ExactSpelling stops the runtime from looking for A or W suffixed names.
        /// No CharSet is given, so the string is marshaled as ANSI. SetLastError lets
        /// Marshal.GetLastWin32Error report the failure code after a false return.
        /// </summary>
        [DllImport("shdocvw.dll", ExactSpelling = true, SetLastError = true)]
        private static extern bool DoOrganizeFavDlg(IntPtr hWnd, string lpszRootFolder);
        /// <summary>
        /// Public, so other code can call it with any window handle. Windows can refuse the request
        /// and return false when the calling process is not allowed to take the foreground.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // disposing is true only on an explicit Dispose call. From a finalizer it is false,
            // and managed objects such as the container must not be touched then.
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            // Called after the container is released, so the base form can free its own handle and
            // child controls last.
            base.Dispose(disposing);
        }
        #endregion  // Designer-Created Members

		#region Instance Variables
		/// <summary>
		/// Prompt text kept as a constant. It contains a non-ASCII trademark sign, so the source
		/// file's encoding must preserve that character.
		/// </summary>
		private const String kFeedBoxText = "Welcome to FeedBeast.™  Enter the URL of a feed or web site here or use the bookmarks menu to begin.";
		/// <summary>
		/// A relative folder name. If it is passed to file APIs unchanged, it resolves against the
		/// process's current directory, not the executable's folder.
		/// </summary>
		private const string kPluginDirectory = "Plugins";

        /// <summary>
        /// Both history lists start null and must be created before anything is added. LinkedList
        /// gives constant-time insertion and removal at either end, which suits pushing onto and
        /// popping from one end.
        /// </summary>
        LinkedList<GardadexFeed> backHistory = null;
        LinkedList<GardadexFeed> forwardHistory = null;
        /// <summary>
        /// Null until assigned; once it is a List, it keeps modules in the order they were added.
        /// </summary>
        List<SearchModule> searchModules = null;

		/// <summary>
		/// Fully qualified here even though its namespace is also imported by a using directive. It
		/// stays null until assigned.
		/// </summary>
		Gardadex.com.feedbeast.www.FeedBeastLive live = null;
		/// <summary>
		/// Typed as object, so whatever is stored here must be cast back by whoever reads it. It
		/// starts null.
		/// </summary>
		object generateKeyState = null;

        /// <summary>
        /// Created in code rather than among the designer components, and it starts null. Dispose
        /// releases only the components container, so this timer is not freed there unless it is
        /// added to that container.
        /// </summary>
        System.Windows.Forms.Timer trayClick_timer = null;
        /// <summary>
        /// Starts as None, so no balloon action is pending until one is assigned.
        /// </summary>
        BalloonClickAction balloonAction = BalloonClickAction.None;

        /// <summary>
        /// The message and URL strings start null, and the beta flag starts false, until a version
        /// check fills them in.
        /// </summary>
        string newVersionMsg = null;
        string newVersionUrl = null;
        bool newVersionIsBeta = false;

		/// <summary>
		/// All three flags start false.
		/// </summary>
		bool reloadBookmarks = false;
        bool historyNav = false;
		bool helpArgument = false;
		/// <summary>
		/// A TabControl from the MdiTabControl namespace, not the Windows Forms TabControl. It
		/// stays null until created.
		/// </summary>
		MdiTabControl.TabControl tabPanel;
        EventHandler bs;

		/// <summary>
		/// None of the Live&lt;bool&gt; toggles is initialised here, so each holds its type's
		/// default value until assigned.
		/// </summary>
		Live<bool> showFeedPane;
        Live<bool> showAddressBar;
        Live<bool> showFavoritesBar;
        /// <summary>
        /// Starts at frame 0.
        /// </summary>
        int spinFrame = 0;
        Live<bool> updateOnBrowse;
        Live<bool> navigateOnBrowse;
        Live<bool> openArticlesInNewTab;
		Live<bool> showToolTips;
		/// <summary>
		/// Null until a URL is stored.
		/// </summary>
		string drag_url = null;
		bool loadHomePage = false;
		/// <summary>
		/// The field initializer runs at construction, before the constructor body, and records
		/// local time. Comparing it with UtcNow values would be off by the machine's UTC offset.
		/// </summary>
		DateTime lastActivated = DateTime.Now;
        /// <summary>
        /// Fully qualified as System.Exception; it starts null.
        /// </summary>
        System.Exception lastException = null;
        /// <summary>
        /// Null until the tab menu is built.
        /// </summary>
        ContextMenuStrip tabPanel_menu = null;

        static UpdateDelegate bt;
		#endregion  // Instance Variables

        #region Extended Menu
        /// <summary>
        /// Null means no time is set. Readers must check HasValue before reading Value, which
        /// throws InvalidOperationException when it is null.
        /// </summary>
        System.Nullable<DateTime> nextDigestTime = null;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int lastTrayClick = 0;
        /// <summary>
        /// The parameterless Point constructor gives (0, 0).
        /// </summary>
        Point trayClick = new Point();

        /// <summary>
        /// Public field, so any code holding a reference to the form can read or replace it
        /// directly. It starts null.
        /// </summary>
        public ContextMenuStrip menuInterface = null;
        /// <summary>
        /// False until the refresh menu has been set up.
        /// </summary>
        bool refreshMenuInitialized = false;

        #endregion


        #region Lapdog Block operations

        static Lapdog.CodeBlocks.BasicBlock bu;
        #endregion
    }
}
