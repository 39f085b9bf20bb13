/*
 * Handles the main feed browser window's user input: menu clicks, keyboard shortcuts,
 * drag-and-drop of addresses, view-mode buttons, splitter moves, file-watcher events and two
 * timers. Most handlers forward to the application object (GardadexApp), the feed and article list
 * viewers, or the current browser pane, checking first that a pane exists. Some state is shared
 * between handlers: drag_url is set in DragEnter and read by DragDrop and DragLeave,
 * reloadBookmarks is set by the favorites watcher and read when the bookmarks menu opens, and
 * nextDigestTime carries the next digest time from one timer tick to the next. The back-history
 * list is updated when the feed changes and pruned when its drop-down opens.
 */
using System;
using System.IO;
using System.Web;
using System.Text;
using System.Xml;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using IfacesEnumsStructsClasses;
using RssLibrary;
using System.Runtime.CompilerServices;

namespace Gardadex
{
	public partial class FeedBrowser3 : Form
	{
		/// <summary>
		/// Shows the purchase tooltip under the hovered menu item, but only while the license key
		/// is not verified.
		/// </summary>
		private void purchaseThisApplicationToolStripMenuItem_MouseEnter(object sender, EventArgs e)
		{
			if (Registration.LicenseKey.Verified)
				return;

			var item = (ToolStripMenuItem)sender;
			// Places the tooltip 8 pixels right of the item's left edge and 8 pixels below its
			// bottom, in the coordinates of the item's owning strip.
			var pos = new Point(item.Bounds.Left + 8, item.Bounds.Bottom + 8);

			// The tooltip is created here and disposed on MouseLeave, so each hover builds a fresh
			// one.
			if (donation_popUp == null)
			{
				donation_popUp = new System.Windows.Forms.ToolTip();
				donation_popUp.ToolTipTitle = "Purchase and unlock your copy of FeedBeast™";
				donation_popUp.UseAnimation = true;
			}

			// ToolTip exposes no public window handle, so its non-public Handle property is read
			// through reflection. Where Windows Forms has no such member (Mono), the tooltip keeps
			// its default width.
			try
			{
			var tipHandle = 
				typeof(ToolTip).InvokeMember("Handle",
				                             BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, donation_popUp, null);
			var tt = new HandleRef(this, (IntPtr)tipHandle);
			// TTM_SETMAXTIPWIDTH takes the width in pixels as its lParam; once it is set, long
			// tooltip text wraps at that width.
			const uint TTM_SETMAXTIPWIDTH = 0x418;
			const int maximumWidth = 382;
			GardadexApp.SendMessage(tt, TTM_SETMAXTIPWIDTH, IntPtr.Zero, new IntPtr(maximumWidth));
			}
			catch (MissingMethodException) { }
			// The owner strip is passed as the window so that pos is read relative to it.
			donation_popUp.Show(plea, item.Owner, pos);
		}

		/// <summary>
		/// Disposing and nulling the tooltip closes it and lets the next MouseEnter create and
		/// configure a new one.
		/// </summary>
		private void purchaseThisApplicationToolStripMenuItem_MouseLeave(object sender, EventArgs e)
		{
			if (donation_popUp != null)
			{
				donation_popUp.Dispose();
				donation_popUp = null;
			}
		}

		private void configureEmailNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("Email Notifications");
		}

		private void reportABugToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Navigate("http://newsreader.example/forum/forums/AddPost.aspx?ForumID=7", "Bug Submission Form", true);
		}

		private void suggestAFeatureToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Navigate("http://newsreader.example/forum/forums/AddPost.aspx?ForumID=8", "Suggestion Form", true);
		}

		private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The wait cursor is set and Refresh is called before the update check so the
				// cursor is painted before the check runs; the finally block restores the cursor
				// even if the check throws.
				this.Cursor = Cursors.WaitCursor;
				this.Refresh();
				GardadexApp.CheckForUpdatesManual();
			}
			finally
			{
				this.Cursor = null;
			}
		}

		/// <summary>
		/// Stores the splitter position of whichever of the three containers raised the event; any
		/// other sender is ignored.
		/// </summary>
		private void splitContainer_MouseUp(object sender, MouseEventArgs e)
		{
			if (sender == liveSplitContainer1)
			{
				Properties.Settings.Default.Splitter1Distance = liveSplitContainer1.SplitterDistance;
			}
			else if (sender == liveSplitContainer2)
			{
				Properties.Settings.Default.Splitter2Distance = liveSplitContainer2.SplitterDistance;
			}
			else if (sender == liveSplitContainer3)
			{
				Properties.Settings.Default.Splitter3Distance = liveSplitContainer3.SplitterDistance;
			}
		}

		private void splitContainer_MouseMove(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Called with the path of a changed file in the plugin directory: the extension at that
		/// path is loaded and the search menu rebuilt so its modules appear there.
		/// </summary>
		private void PluginDirectoryUpdated(object sender, FileSystemEventArgs e)
		{
			this.LoadExtension(e.FullPath);
			this.BuildSearchMenu();
		}

		private void aboutTheAuthorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Navigate("http://www.author-site.example/?page_id=2", "About the Author", true);
		}

		private void feedBeastHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Navigate("http://www.newsreader.example/help.aspx", "FeedBeast™ Help", true);
		}

		private void feedToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			feedListViewer1.BuildFeedMenu(feedToolStripMenuItem.DropDownItems, null);
		}

		private void articleToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			itemListViewer1.BuildItemMenu(articleToolStripMenuItem.DropDownItems, null);
		}

		private void FeedBrowser3_VisibleChanged(object sender, EventArgs e)
		{
			// Hides the splash screen when the main window's visibility changes.
			GardadexApp.splash.Hide();
		}

		private void FeedBrowser3_Activated(object sender, EventArgs e)
		{
			// The flag is checked first so that only a credits dialog that was already
			// instantiated is closed.
			if (GardadexApp.CreditsDialogInstantiated)
				GardadexApp.CreditsDialog.Close();
		}

		private void FeedBrowser3_Deactivate(object sender, EventArgs e)
		{
			// Skipped while the form is disposing; otherwise it records when the window last lost
			// focus and refreshes the tray icon.
			if (this.Disposing)
                return;

			lastActivated = DateTime.Now;
			UpdateTrayIcon();
		}

		/// <summary>
		/// Keyboard shortcuts: Delete runs the Delete menu item, F3 toggles the article search bar,
		/// and F9 to F12 switch to the Standard, Alternate, Browser and List view modes.
		/// </summary>
		private void FeedBrowser3_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Delete:
					deleteToolStripMenuItem.PerformClick();
					break;
				case Keys.F3:	// search the article list
					{
						itemListViewer1.ShowSearchBar.State = ! itemListViewer1.ShowSearchBar.State;
						break;
					}
				case Keys.F9:
					ViewMode = ViewModeOptions.Standard;
					e.SuppressKeyPress = true;
					break;
				case Keys.F10:
					ViewMode = ViewModeOptions.Alternate;
					e.Handled = true; // don't send W+ tab change message
					e.SuppressKeyPress = true;
					break;
				case Keys.F11:
					ViewMode = ViewModeOptions.Browser;
					e.SuppressKeyPress = true;
					break;
				case Keys.F12:
					ViewMode = ViewModeOptions.List;
					e.SuppressKeyPress = true;
					break;
			}
		}

		public void FeedBrowser3_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Ctrl+Tab moves focus to the tab panel; every key is then passed to the KeyDown
			// handler in a new KeyEventArgs, so the Handled and SuppressKeyPress flags it sets do
			// not reach this preview event.
			if (e.Control && e.KeyCode == Keys.Tab) {
                tabPanel.Focus();
			}
			FeedBrowser3_KeyDown(sender, new KeyEventArgs( e.KeyData ));
		}

		/// <summary>
		/// Accepts a dropped URL in one of two formats, shows it in the address box in black and
		/// enables the feed button; the drop itself is handled in DragDrop.
		/// </summary>
		private void FeedBrowser3_DragEnter(object sender, DragEventArgs e)
		{
			IDataObject data = e.Data;

			e.Effect = DragDropEffects.Copy;

			if (data.GetDataPresent("UniformResourceLocator"))
			{
				try
				{
					//This Drag involves url information with an ASCII Byte System.
					byte[] urlBytes = new byte[512];
					// The URL data arrives as a stream; at most 512 bytes are read and decoded as
					// ASCII.
					Stream urlStream = (Stream)e.Data.GetData("UniformResourceLocator");
					urlStream.Read(urlBytes, 0, 512);
					urlStream.Close();
					// Only the text before the first NUL byte is kept, so the zero padding of the
					// 512-byte buffer is dropped; if reading fails, drag_url keeps its previous
					// value.
					drag_url = Encoding.ASCII.GetString(urlBytes).Split('\0')[0];
				}
				catch (Exception)
				{
					// ignore
				}
			}
			else if (data.GetDataPresent("System.String"))
			{
				//This Drag involves url information with a Unicode byte.
				drag_url = (string)data.GetData("System.String");
			}
			else
			{
				// Data in neither format is refused.
				e.Effect = DragDropEffects.None;
			}

			SetAddressText(drag_url);
			address_textBox.ForeColor = Color.Black;
			feedMe_button.Enabled = true;
		}

		private void FeedBrowser3_DragDrop(object sender, DragEventArgs e)
		{
			// Clicking the feed button acts on the address put in the box by DragEnter; drag_url
			// is then cleared so DragLeave will not reset the box afterwards.
			feedMe_button.PerformClick();
			drag_url = "";
		}

		private void FeedBrowser3_DragLeave(object sender, EventArgs e)
		{
			// The address box is reset only when a drag set a URL, and drag_url is cleared for the
			// next drag.
			if (drag_url.Length > 0)
			{
				ResetAddressText();
				drag_url = "";
			}
		}

		/// <summary>
		/// Each view-mode button switches to its own mode. Clicking the button of the mode already
		/// shown toggles the feed pane; the Standard and Alternate buttons also force the feed pane
		/// open when switching from one of those two modes to the other.
		/// </summary>
		private void dualMode_button_Click(object sender, EventArgs e)
		{
			if (ViewMode == ViewModeOptions.Standard)
				ShowFeedPane.State = ! ShowFeedPane;
			else if (ViewMode == ViewModeOptions.Alternate) // clicking "dual" during "alt" should pop-up the feeds
				ShowFeedPane.State = true;
			ViewMode = ViewModeOptions.Standard;
		}

		private void altMode_button_Click(object sender, EventArgs e)
		{
			if (ViewMode == ViewModeOptions.Alternate) // clicking "alt" during "alt" should toggle feeds
				ShowFeedPane.State = ! ShowFeedPane;
			else if (ViewMode == ViewModeOptions.Standard) // clicking "alt" during "dual" should pop-up feeds
				ShowFeedPane.State = true;
			ViewMode = ViewModeOptions.Alternate;
		}

		private void browserMode_button_Click(object sender, EventArgs e)
		{
			if (ViewMode == ViewModeOptions.Browser) // clicking "browser" during "browser" should toggle feeds
				ShowFeedPane.State = ! ShowFeedPane;
			ViewMode = ViewModeOptions.Browser;
		}

		private void listMode_button_Click(object sender, EventArgs e)
		{
			if (ViewMode == ViewModeOptions.List) // clicking "list" during "list" should toggle feeds
				ShowFeedPane.State  = ! ShowFeedPane;
			ViewMode = ViewModeOptions.List;
		}

		private void feed_box_TextChanged(object sender, EventArgs e)
		{
			// Text shown in DarkGray does not enable the button; DragEnter sets the colour to
			// black so that dropped URLs do.
			if (address_textBox.Text.Length > 0 && address_textBox.ForeColor != Color.DarkGray)
				feedMe_button.Enabled = true;
			else
				feedMe_button.Enabled = false;
		}

		private void whatsNewInThisVersionToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Refresh the List View on the specified logical item
		/// </summary>
		/// <param name="parentFeed">Parent Feed</param>
		/// <param name="itemId">Id of the item</param>
		public void UpdateItem(GardadexFeed parentFeed, int itemId)
		{
			if (feedListViewer1.SelectedFeed == parentFeed) // only update if visible
			{
				itemListViewer1.ListViewer.UpdateIdentifier(itemId);
				itemListViewer1.ListViewer.Refresh(); // force Item List items to refresh -- needed by Sort Read
			}
		}

		public void UpdateCurrentFeed()
		{
			// Acts on whichever feed is selected in the feed list, so a feed must be selected.
			feedListViewer1.SelectedFeed.UpdateTable();
		}

		public void UpdateAllFeeds()
		{
			this.feedListViewer1.UpdateAllFeeds();
		}

		/// <summary>
		/// Runs the periodic upkeep: saves state, restores the cursor once the browser is idle,
		/// resets the cleanup counter, frees memory while the window is minimized or hidden, and
		/// sends the daily digest when it is due.
		/// </summary>
		private void schedule_timer_Tick(object sender, EventArgs e)
		{
			SaveState();

			if (! BrowserPane.IsBusy)
			{
				this.Cursor = null;
			}

			// reset the counter for CleanUpFeeds trigger:
			GardadexApp.ResetRecoveryAgent();

			// Memory is purged only while the window is minimized or not visible.
			if (WindowState == FormWindowState.Minimized || this.Visible == false)
				GardadexApp.PurgeMemory();

			// Send Daily Digest if needed:
			if (Properties.Settings.Default.SendDailyDigest)
			{
				// If the last digest is more than three days old, the missed period is skipped:
				// the last digest time moves to now and the next time is recomputed.
				if (DateTime.Now - Properties.Settings.Default.LastDailyDigest > TimeSpan.FromDays(3))
				{
					Properties.Settings.Default.LastDailyDigest = DateTime.Now;
					nextDigestTime = null;
				}

				// Finds the first moment at the configured time of day after the last digest.
				// Example: last digest at 10:00, notify time 18:00, so 8 hours are added and the
				// digest falls due at 18:00 the same day. With a last digest at 20:00, 24h minus
				// 2h is added, giving 18:00 the next day; a last digest exactly at 18:00 takes the
				// second branch and gives 18:00 the next day.
				if (nextDigestTime == null)
				{
					DateTime NotifyTime = Properties.Settings.Default.EmailDailyTime;
					nextDigestTime = Properties.Settings.Default.LastDailyDigest;
					if (nextDigestTime.Value.TimeOfDay < NotifyTime.TimeOfDay)
						nextDigestTime += NotifyTime.TimeOfDay - nextDigestTime.Value.TimeOfDay; // add interval
					else if (nextDigestTime.Value.TimeOfDay >= NotifyTime.TimeOfDay)
						nextDigestTime += TimeSpan.FromDays(1) - (nextDigestTime.Value.TimeOfDay - NotifyTime.TimeOfDay); // add full day
				}

				// After sending, the due time becomes the new last digest time and the cached time
				// is cleared, so the next tick computes the following day's time.
				if (nextDigestTime != null && nextDigestTime <= DateTime.Now)
				{
					GardadexApp.SendDailyDigest(Properties.Settings.Default.LastDailyDigest, (DateTime)nextDigestTime);

					Properties.Settings.Default.LastDailyDigest = (DateTime)nextDigestTime;
					nextDigestTime = null;
				}
			}
		}

		public void ImportFeeds()
		{
			importOpml_dialog.ShowDialog(this);
		}

		public void ExportFeeds()
		{
			exportOpml_dialog.ShowDialog(this);
		}

		private void importOpml_dialog_FileOk(object sender, CancelEventArgs e)
		{
			// Each selected file is read as an OPML document and its feeds are imported, one file
			// after another.
			OpenFileDialog odialog = (OpenFileDialog)sender;
			foreach (string file in odialog.FileNames)
			{
				OpmlDocument doc = new OpmlDocument(file);
				doc.ImportFeeds();
			}
		}

		private void exportOpml_dialog_FileOk(object sender, CancelEventArgs e)
		{
			SaveFileDialog sdialog = (SaveFileDialog)sender;
			// Writes every feed in the application's feed list to the chosen file as OPML.
			OpmlDocument doc = new OpmlDocument(sdialog.FileName);
			doc.ExportFeeds(GardadexApp.FeedsList);
		}

		private void showRecentArticlesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.ShowRecentArticles();
		}

		private void showWelcomeScreenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Show alone does not bring an already open dialog forward, so it is also activated
			// and selected.
			GardadexApp.WelcomeDialog.Show();
			GardadexApp.WelcomeDialog.Activate();
			GardadexApp.WelcomeDialog.Select();
		}

		private void watchwordsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.WatchwordsDialog.Show();
		}

		private void newTabToolStripMenuItem_Click(object sender, EventArgs e)
		{
			NewTab();
		}

		private void closeTabToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CloseTopTab();
		}

		private void closeAllTabsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CloseAllTabs();
		}

		private void search_textBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Enter runs the search button, and SuppressKeyPress keeps the key from also
				// reaching the text box as a key press.
				case Keys.Return:
				{
					this.search_button.PerformClick();
					e.SuppressKeyPress = true;
					break;
				}
			}
		}

		private void search_button_Click(object sender, EventArgs e)
		{
			// An empty query does nothing; otherwise the module stored in the search menu's Tag is
			// required.
			if (String.IsNullOrEmpty(search_textBox.Text)) return;

			SearchModule FeedSearch = searchModules_menu.Tag as SearchModule;
			if (FeedSearch == null)
				throw new Exception("No search module selected--search field and button should be disabled.");

			string search_result = FeedSearch.QueryUnescaped(search_textBox.Text);
            // The module's query result is passed to IdentifyFeed with a title built from the
            // module name and the search text, the resulting feed is selected, and the box is
            // cleared for the next search.
            SelectFeed(GardadexApp.IdentifyFeed(search_result, FeedSearch.Name + " search for “" + search_textBox.Text + "”", false, true), true);
			search_textBox.Clear();
		}

		private void generalOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("General Options");
		}

		private void feedBeastLiveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("FeedBeast™ Live");
		}

		private void emailNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("Email Notifications");
		}

		private void databaseCleanupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("Database Cleanup");
		}

		private void speechSynthesisToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("Voice Announcement");
		}

		private void googleServicesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.OptionsDialog.Show("Google Integration");
		}

		private void openGardadexToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RestoreState();
		}


		private void msdnSearchTestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Test command: downloads an RSS search feed, decodes it as UTF-8, parses it and
			// reports how many channel items it contains.
			string url = "http://search.msdn.microsoft.com/search/Feed.aspx?query=toolstripcombobox&brand=msdn&locale=en-us&refinement=00&lang=en-us&feed=rss";
			string raw = Encoding.UTF8.GetString(new WebClient().DownloadData(url));
			RssDocument doc = RssDocument.FromXml(raw);
			XmlNodeList items = doc.SelectNodes("rss/channel/item");
			MessageBox.Show(items.Count.ToString() + " items found.");
		}


		private void getDefaultBrowserPathToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(GardadexApp.DefaultBrowserPath);
		}

		private void toggleFeedPaneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowFeedPane.State = ! ShowFeedPane;
		}

		private void showFeedsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowFeedPane.State = showFeedsToolStripMenuItem.Checked;
		}

		private void organizeBookmarksToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Browser commands act on the current browser pane and do nothing when there is none.
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.OrganizeFavorites();
		}

		private void importDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ImportFeeds();
		}

		private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ExportFeeds();
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.Print2();
		}

		private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.PrintPreview();
		}

		private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.PageSetup();
		}

		private void savePageAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.SaveAs();
		}

		private void saveSnapshotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The snapshot dialog is opened only when a browser pane exists; its FileOk handler
			// below relies on that pane.
			if (CurrentBrowserPane != null)
				snapshot_dialog.ShowDialog(this);
		}

		private void snapshot_dialog_FileOk(object sender, CancelEventArgs e)
		{
			SaveFileDialog sdialog = sender as SaveFileDialog;
			ImageFormat f;
			// FilterIndex is 1-based and must follow the order of the filters in the dialog: 1
			// bmp, 2 gif, 3 jpeg, 4 png, 5 tiff; any other index throws.
			switch (sdialog.FilterIndex)
			{
				case 1:		// .bmp
					f = ImageFormat.Bmp;
					break;
				case 2:		// .gif
					f = ImageFormat.Gif;
					break;
				case 3:		// .jpeg
					f = ImageFormat.Jpeg;
					break;
				case 4:		// .png
					f = ImageFormat.Png;
					break;
				case 5:		// .tiff
					f = ImageFormat.Tiff;
					break;
				default:
					throw new Exception("Unsupported FilterIndex.");
			}
			// The page image is saved in 24-bit RGB in the chosen format.
			CurrentBrowserPane.Browser.SaveBrowserImage(sdialog.FileName, PixelFormat.Format24bppRgb, f);
		}

		private void largestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The five text-size items each set one TextSizeWB value; "large" maps to Larger and
			// "small" to Smaller.
			BrowserTextSize = TextSizeWB.Largest;
		}

		private void largeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			BrowserTextSize = TextSizeWB.Larger;
		}

		private void normalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			BrowserTextSize = TextSizeWB.Medium;
		}

		private void smallToolStripMenuItem_Click(object sender, EventArgs e)
		{
			BrowserTextSize = TextSizeWB.Smaller;
		}

		private void smallestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			BrowserTextSize = TextSizeWB.Smallest;
		}

		private void addBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				CurrentBrowserPane.Browser.AddToFavorites();
		}

		private void bookmarksToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// The favorites menu is rebuilt only after the favorites watcher has reported a
			// change.
			if (reloadBookmarks)
				BuildFavoritesMenu();

			// The first bookmarks item is enabled only when a browser pane exists and is not
			// showing about:blank.
			if (CurrentBrowserPane != null && CurrentBrowserPane.Browser.LocationUrl != "about:blank")
				bookmarksToolStripMenuItem.DropDownItems[0].Enabled = true;
			else
				bookmarksToolStripMenuItem.DropDownItems[0].Enabled = false;
		}

		private void favorites_watcher_Changed(object sender, FileSystemEventArgs e)
		{
			// Watcher events only set the flag; the rebuild waits until the bookmarks menu is next
			// opened.
			reloadBookmarks = true;
		}

		private void favorites_watcher_Renamed(object sender, RenamedEventArgs e)
		{
			reloadBookmarks = true;
		}

		private void testPopupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Test command: shows the notify window with all items of the selected feed, if a feed
			// is selected.
			if (FeedView.SelectedFeed != null)
				GardadexApp.NotifyWindow.Show(FeedView.SelectedFeed.GetAllItems());
		}

		private void stopSpeakingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.StopSpeaking();
		}

		private void announceRecentArticlesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.Announce_Speech(GardadexApp.RecentArticles);
		}

		/// <summary>
		/// Walks down the control tree, always entering the first child that contains focus, and
		/// returns the deepest such control; if no child contains focus, start itself is returned.
		/// </summary>
		private static Control FindFocus(Control start)
		{
			foreach (Control c in start.Controls)
			{
				if (c.ContainsFocus)
					return FindFocus(c);
			}
			return start;
		}

		private void undoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each edit command is sent to the focused control through the command mapper, which
			// selects the handling for that control type.
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Undo);
		}

		private void redoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Redo);
		}

		private void cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Cut);
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Copy);
		}

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Paste);
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Delete);
		}

		private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.SelectAll);
		}

		private void selectNoneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.DeselectAll);
		}

		private void findToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CommandMappers.CommandMapper.InvokeCommand(FocusedControl, CommandMappers.CommandMapper.CommandType.Find);
		}

		private void whatsNewInThisVersionToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			// Both pages are opened through Navigate with an extra false argument that the help
			// links above leave out.
			Navigate("http://www.newsreader.example/whatsnew.aspx","What's New in this Version?",true,false);
		}

		private void comingSoonToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Navigate("http://www.newsreader.example/comingsoon.aspx","What's Coming Soon?",true,false);
		}

		private void cleanup_timer_Tick(object sender, EventArgs e)
		{
			// Each tick of the cleanup timer runs the application's feed cleanup.
			GardadexApp.CleanUpFeeds();
		}

		private delegate void VoidFunc();
		/// <summary>
		/// Completes an asynchronous delegate call; the delegate must have been passed as the state
		/// object of its BeginInvoke call, because it is read back from AsyncState.
		/// </summary>
		private void AsyncCallback(IAsyncResult res)
		{
			VoidFunc f = (VoidFunc)res.AsyncState;
			f.EndInvoke(res);
		}

		private void cleanUpNowToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.CleaningDialog.ShowDialog();
		}

		private void showSearchBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ItemView.ShowSearchBar.State = showSearchBarToolStripMenuItem.Checked;
		}

		private void showFavoritesBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowFavoritesBar.State = showFavoritesBarToolStripMenuItem.Checked;
		}

		private void showAddressBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowAddressBar.State = showAddressBarToolStripMenuItem.Checked;
		}

		private void phoneticReplacementsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			GardadexApp.PhoneticsDialog.Show();
		}

		private void feedBeastLogo_Click(object sender, EventArgs e)
		{
			
		}

		private void testBrowserUrlToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (CurrentBrowserPane != null)
				MessageBox.Show(CurrentBrowserPane.Url.AbsoluteUri);
		}

		private void feedBeastLogo_DoubleClick(object sender, EventArgs e)
		{
			
			GardadexApp.CreditsDialog.ShowDialog();
		}

		private void liveSplitContainer1_MouseEnter(object sender, EventArgs e)
		{
			// Containers 1 and 3 show a horizontal split cursor and container 2 a vertical one;
			// setting null on leave returns to the inherited cursor.
			liveSplitContainer1.Cursor = Cursors.HSplit;
		}

		private void liveSplitContainer1_MouseLeave(object sender, EventArgs e)
		{
			liveSplitContainer1.Cursor = null;
		}

		private void liveSplitContainer2_MouseEnter(object sender, EventArgs e)
		{
			liveSplitContainer2.Cursor = Cursors.VSplit;
		}

		private void liveSplitContainer2_MouseLeave(object sender, EventArgs e)
		{
			liveSplitContainer2.Cursor = null;
		}

		private void liveSplitContainer3_MouseEnter(object sender, EventArgs e)
		{
			liveSplitContainer3.Cursor = Cursors.HSplit;
		}

		private void liveSplitContainer3_MouseLeave(object sender, EventArgs e)
		{
			liveSplitContainer3.Cursor = null;
		}

		private void search_textBox_TextChanged(object sender, EventArgs e)
		{
			// The search button is enabled only while there is text to search for.
			if (search_textBox.Text.Length > 0)
				search_button.Enabled = true;
			else
				search_button.Enabled = false;
		}

		private void parseDateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Test command: parses the address box text as a date and shows it; text that is not a
			// date throws.
			MessageBox.Show(DateTime.Parse(address_textBox.Text).ToString());
		}

		private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			// Tab commands and page setup need only an open browser pane; saving and printing also
			// need a page other than about:blank.
			bool exists = CurrentBrowserPane != null;
			bool hasContent = exists && CurrentBrowserPane.UrlString != "about:blank";
			closeTabToolStripMenuItem.Enabled = exists;
			closeAllTabsToolStripMenuItem.Enabled = exists;
			savePageAsToolStripMenuItem.Enabled = hasContent;
			savePageAsBitmapToolStripMenuItem.Enabled = hasContent;
			printToolStripMenuItem.Enabled = hasContent;
			printPreviewToolStripMenuItem.Enabled = hasContent;
			pageSetupToolStripMenuItem.Enabled = exists;
		}

        private void dbScalarTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Test command: times 100,000 DataTable.Select calls for unread rows of the selected
            // feed and shows the elapsed time.
            DateTime time1 = DateTime.Now;

            var dt = feedListViewer1.SelectedFeed.ItemsTable;
            for (int i = 0; i < 100000; i++)
            {
                dt.Select("is_read = 0").Length.ToString();
            }

            DateTime time2 = DateTime.Now;

            MessageBox.Show((time2-time1).ToString());

        }

		private void sendDailyDigestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Sends a digest covering the last 24 hours at once, without changing the stored last
			// digest time.
			GardadexApp.SendDailyDigest(DateTime.Now.AddDays(-1), DateTime.Now);
		}

		private void testHtmlDecodeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Test commands: decode or encode the address box text in place.
			address_textBox.Text = HttpUtility.HtmlDecode(address_textBox.Text);
		}

		private void testHtmlEncodeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			address_textBox.Text = GardadexApp.HtmlEncode(address_textBox.Text);
		}

		private void testLoadHtmlToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}


		private void UpdateFeedHistory(GardadexFeed oldCursor, GardadexFeed newCursor)
		{
			// A feed that becomes current is taken out of both histories so it cannot appear there
			// as well, and the feed it replaces is pushed to the front of the back history.
			if (newCursor != null)
			{
				backHistory.Remove(newCursor);		// don't allow an item in this collection to exist in the other, to avoid
				forwardHistory.Remove(newCursor);	// circular browsing
			}
			if (oldCursor != null)
			{
				backHistory.AddFirst(oldCursor);
			}

			UpdateHistoryButtons();
		}

		private void feedBack_button_DropDownOpening(object sender, EventArgs e)
		{
			// Rebuilds the back menu from the history each time it opens.
			back_menu.Items.Clear();
			// Iterates over a copy because deleted feeds are removed from backHistory inside the
			// loop.
			foreach (GardadexFeed f in new List<GardadexFeed>(backHistory))
			{
				if (f.Deleted)
				{
					backHistory.Remove(f);
					continue;
				}
				Image mi_icon;
				// A site icon is shown at 16x16 and converted to a bitmap, and the icon is
				// disposed after conversion; otherwise the default feed icon is used.
				if (f.SiteIcon != null)
					using (Icon icon = new Icon(f.SiteIcon, 16, 16)) mi_icon = icon.ToBitmap();
				else
					mi_icon = Properties.Resources.feed_icon;
				ToolStripMenuItem item = new ToolStripMenuItem(f.Title, mi_icon, new EventHandler(BackHistoryItem_Click) );
				item.Tag = f;
				// Feeds not open in a tab are listed in gray text.
				if (f.Tab == null) // Feed is not active (in a tab)
					item.ForeColor = SystemColors.GrayText;
				back_menu.Items.Add(item);
			}
		}
	}

}
