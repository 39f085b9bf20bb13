/*
 * Handles back and forward feed history, the feed menu that a left click on the tray icon opens,
 * polling for an unlock key, and a range of menu commands. History is kept in two linked lists,
 * backHistory and forwardHistory, whose First node is always the entry one click away.
 * ProcessHistoryClick moves entries between the lists and then selects the target feed with
 * historyNav set to true. A single left click on the tray icon starts trayClick_timer, and its
 * tick builds a new menuInterface, makes it the tray icon's context menu and injects a right
 * click; menuInterface_Closed puts tray_menu back afterwards. Each feed entry holds a "Loading..."
 * child until its sub-menu opens, when its newest items are read from the SQL CE database.
 */
namespace Gardadex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Windows.Forms;
    using Lapdog.CodeBlocks;
    using Gardadex;
    using Gardadex.com.feedbeast.www;
    using Gardadex.Dialogs;
    using Gardadex.Interop;
    using Gardadex.Properties;
    using Gardadex.Registration;
    using Gardadex.Utility;

    public partial class FeedBrowser3 : Form
    {
        /// <summary>
        /// Rebuilds the forward drop-down every time it opens, so it always matches forwardHistory.
        /// Deleted feeds are removed from the history here rather than shown. Feeds whose Tab is
        /// null are still listed and clickable, but in gray text.
        /// </summary>
        private void feedForward_button_DropDownOpening(object sender, EventArgs e)
        {
            this.forward_menu.Items.Clear();
            // Loops over a copy of the list so that deleted feeds can be removed from
            // forwardHistory inside the loop without breaking the enumeration.
            foreach (GardadexFeed feed in new List<GardadexFeed>(this.forwardHistory))
            {
                if (feed.Deleted)
                {
                    this.forwardHistory.Remove(feed);
                }
                else
                {
                    // Uses the feed's site icon scaled to 16x16 when there is one, and the default
                    // feed icon otherwise.
                    Image image = (feed.SiteIcon != null) ? new Icon(feed.SiteIcon, 16, 16).ToBitmap() : Resources.feed_icon;
                    ToolStripMenuItem item = new ToolStripMenuItem(feed.Title, image, new EventHandler(this.ForwardHistoryItem_Click)) {
                        Tag = feed
                    };
                    if (feed.Tab == null)
                    {
                        item.ForeColor = SystemColors.GrayText;
                    }
                    this.forward_menu.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Clicking the main part of the button, not its arrow, goes back one step, because First
        /// holds the entry visited most recently.
        /// </summary>
        private void feedBack_button_ButtonClick(object sender, EventArgs e)
        {
            if (this.backHistory.First != null)
            {
                this.ProcessHistoryClick(this.backHistory.First.Value, false);
            }
        }

        private void feedForward_button_ButtonClick(object sender, EventArgs e)
        {
            if (this.forwardHistory.First != null)
            {
                this.ProcessHistoryClick(this.forwardHistory.First.Value, true);
            }
        }

        private void BackHistoryItem_Click(object sender, EventArgs e)
        {
            this.ProcessHistoryClick((GardadexFeed) ((ToolStripMenuItem) sender).Tag, false);
        }

        private void ForwardHistoryItem_Click(object sender, EventArgs e)
        {
            this.ProcessHistoryClick((GardadexFeed) ((ToolStripMenuItem) sender).Tag, true);
        }

        /// <summary>
        /// Jumps to a feed in one history list and moves every entry passed on the way into the
        /// other list. Example, going back to A: back = [C, B, A], current feed D, forward = []. D
        /// goes to the front of forward, then C and B move across one at a time, giving forward =
        /// [B, C, D]. A is removed and back ends up empty. After A is selected, the forward button
        /// points to B, the step right after A. Null or deleted feeds are ignored.
        /// </summary>
        private void ProcessHistoryClick(GardadexFeed feed, bool forward)
        {
            if ((feed == null) || feed.Deleted)
            {
                return;
            }
            LinkedList<GardadexFeed> fromHistory = forward ? this.forwardHistory : this.backHistory;
            LinkedList<GardadexFeed> toHistory = forward ? this.backHistory : this.forwardHistory;
            // Removing before AddFirst stops the current feed from appearing twice in the list it
            // is moved into.
            if (this.FeedView.SelectedFeed != null)
            {
                toHistory.Remove(this.FeedView.SelectedFeed);
                toHistory.AddFirst(this.FeedView.SelectedFeed);
            }
            // Each entry passed over goes to the front of toHistory, so the entry nearest the
            // target ends up first. This keeps both lists ordered by distance from the new current
            // feed.
            LinkedListNode<GardadexFeed> node = fromHistory.First;
            while (node != null)
            {
                if (node.Value == feed)
                {
                    fromHistory.Remove(node);
                    break;
                }
                fromHistory.Remove(node);
                toHistory.AddFirst(node);
                node = fromHistory.First;
            }
            // If the feed is not found in fromHistory, the loop has already moved every entry
            // across and nothing is selected. The buttons are left as they were.
            if (node != null)
            {
                // historyNav is true only for the length of this SelectFeed call, so it has to be
                // set before the call and cleared after it.
                this.historyNav = true;
                this.SelectFeed(node.Value, false);
                this.historyNav = false;
                this.UpdateHistoryButtons();
            }
        }

        /// <summary>
        /// Each button is enabled only when its list has an entry. Its caption is the title of the
        /// feed one click would open, or an empty string when the list is empty.
        /// </summary>
        public void UpdateHistoryButtons()
        {
            this.feedBack_button.Enabled = this.backHistory.First != null;
            this.feedForward_button.Enabled = this.forwardHistory.First != null;
            if (this.backHistory.First != null)
            {
                this.feedBack_button.Text = this.backHistory.First.Value.Title;
            }
            else
            {
                this.feedBack_button.Text = "";
            }
            if (this.forwardHistory.First != null)
            {
                this.feedForward_button.Text = this.forwardHistory.First.Value.Title;
            }
            else
            {
                this.feedForward_button.Text = "";
            }
        }

        /// <summary>
        /// Shows the text of the selected feed's tab, or a fixed message when that feed has no tab.
        /// Does nothing when no feed is selected.
        /// </summary>
        private void defaultTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.FeedView.SelectedFeed != null)
            {
                if (this.FeedView.SelectedFeed.Tab != null)
                {
                    MessageBox.Show(this.FeedView.SelectedFeed.Tab.Text);
                }
                else
                {
                    MessageBox.Show("No tab.");
                }
            }
        }

        /// <summary>
        /// Calls the web service's GetLicenseInformation and shows the text it returns in a message
        /// box.
        /// </summary>
        private void getLicensesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FeedBeastLive live = new FeedBeastLive();
            MessageBox.Show(live.GetLicenseInformation(""));
        }

        /// <summary>
        /// Sets up the Service menu again each time it opens. Unregister appears only when the
        /// license is verified and Ctrl is held while the menu opens. Check order status is visible
        /// only while the UnlockPending setting is true. The purchase item's caption depends on
        /// whether the license is verified.
        /// </summary>
        private void serviceToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            this.unregisterToolStripMenuItem.Visible = false;
            this.purchaseThisApplicationToolStripMenuItem.Image = Resources.cart_put;
            this.checkOrderStatusToolStripMenuItem.Visible = Settings.Default.UnlockPending;
            if ((bool) LicenseKey.Verified)
            {
                this.purchaseThisApplicationToolStripMenuItem.Text = "&Purchase Additional Licenses...";
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    this.unregisterToolStripMenuItem.Visible = true;
                }
            }
            else
            {
                this.purchaseThisApplicationToolStripMenuItem.Text = "&Purchase this Application...";
            }
        }

        /// <summary>
        /// Copies LicenseKey.MacAddress to the clipboard and shows it to the user as the serial
        /// number.
        /// </summary>
        private void getSerialNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string macAddress = LicenseKey.MacAddress;
            Clipboard.SetText(macAddress);
            MessageBox.Show("The serial number\n\n" + macAddress + "\n\nhas been copied to your clipboard.");
        }

        private void copyPublicKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// LicenseKey.Uninstall runs only when the user clicks OK. Cancel or closing the box leaves
        /// the registration as it is.
        /// </summary>
        private void unregisterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove all registration information from this copy of FeedBeast™? Deleted licenses can be retrieved from the Unlock pane of the FeedBeast™ Registration dialog.", "Unregister this copy?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                LicenseKey.Uninstall();
            }
        }

        /// <summary>
        /// Wraps the address bar text in a SqlString and shows its Value.
        /// </summary>
        private void testSqlStringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SqlString str = new SqlString(this.address_textBox.Text);
            MessageBox.Show(str.Value);
        }

        /// <summary>
        /// Opens the registration dialog with the argument "Success", the same call that follows a
        /// successful key install.
        /// </summary>
        private void testUnlockSuccessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.RegistrationDialog.ShowDialog((IWin32Window) null, "Success");
        }

        private void checkOrderStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.ShowRegistrationDialog(true);
        }

        /// <summary>
        /// generateKeyState works as an in-flight flag. A request is started only when no earlier
        /// one is still waiting, so ticks that arrive while a request is out do nothing. The new
        /// object is the token that live_GenerateKeyCompleted compares against.
        /// </summary>
        private void unlock_timer_Tick(object sender, EventArgs e)
        {
            if (this.generateKeyState == null)
            {
                this.generateKeyState = new object();
                this.Live.GenerateKeyAsync(Settings.Default.InvoiceId, LicenseKey.MacAddress, this.generateKeyState);
            }
        }

        /// <summary>
        /// Results that were cancelled, or whose UserState is not the current token (compared by
        /// reference), are ignored. On Success the timer stops, the key is installed and verified,
        /// and the success dialog opens. KeyPending and OrderNotConfirmed return with the timer
        /// still running, so the next tick asks again. KeyRejected stops polling, clears the
        /// pending invoice settings and tells the user. Any other result stops polling and clears
        /// UnlockPending but keeps InvoiceId.
        /// </summary>
        private void live_GenerateKeyCompleted(object sender, GenerateKeyCompletedEventArgs e)
        {
            if (!e.Cancelled && (e.UserState == this.generateKeyState))
            {
                // The token is cleared before the result is looked at, so the next tick can start
                // a new request if polling continues.
                this.generateKeyState = null;
                GenerateKeyResult result = e.Result;
                if (result != GenerateKeyResult.Success)
                {
                    switch (result)
                    {
                        case GenerateKeyResult.KeyPending:
                        case GenerateKeyResult.OrderNotConfirmed:
                            return;

                        case GenerateKeyResult.KeyRejected:
                            this.unlock_timer.Stop();
                            Settings.Default.UnlockPending = false;
                            Settings.Default.InvoiceId = null;
                            Settings.Default.PaymentUrl = null;
                            MessageBox.Show("Sorry, your request to unlock this copy of FeedBeast™ has been declined. Please contact the license holder for information.", "Unlock request denied");
                            return;

                        default:
                            break;
                    }
                    // Reached only from the default case: any result other than those listed stops
                    // polling.
                    this.unlock_timer.Stop();
                    Settings.Default.UnlockPending = false;
                }
                else
                {
                    this.unlock_timer.Stop();
                    LicenseKey.Install(e.license_key);
                    LicenseKey.Verify();
                    GardadexApp.RegistrationDialog.ShowDialog((IWin32Window) null, "Success");
                }
            }
        }

        /// <summary>
        /// Makes the address text box as wide as the bar minus 460 pixels, with a minimum of 150. A
        /// 1000-pixel bar gives 540; a 500-pixel bar gives 40, which is raised to 150.
        /// </summary>
        private void addressBar_Layout(object sender, LayoutEventArgs e)
        {
            this.address_textBox.TextBox.Width = this.addressBar.Width - 460;
            if (this.address_textBox.TextBox.Width < 150)
            {
                this.address_textBox.TextBox.Width = 150;
            }
        }

        /// <summary>
        /// Tells single clicks from double clicks by time: a press that comes within
        /// SystemInformation.DoubleClickTime milliseconds of the previous press counts as a double
        /// click. With a 500 ms setting, presses at ticks 10000 and 10300 are 300 apart, so the
        /// second one is a double click. A single left click starts the delayed menu timer. A
        /// double left click stops that timer, so the menu never opens, and brings a window
        /// forward. Every button press updates lastTrayClick.
        /// </summary>
        private void tray_icon_MouseDown(object sender, MouseEventArgs e)
        {
            bool isDoubleClick = (Environment.TickCount - this.lastTrayClick) <= SystemInformation.DoubleClickTime;
            this.lastTrayClick = Environment.TickCount;
            this.trayClick = Cursor.Position;
            if ((e.Button == MouseButtons.Left) && !isDoubleClick)
            {
                this.trayClick_timer.Start();
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.trayClick_timer.Stop();
                if (!GardadexApp.Exiting)
                {
                    // While the app is not exiting, a double click restores the main window. While
                    // it is exiting, the cleaning dialog is brought to the front instead.
                    this.RestoreState();
                }
                else
                {
                    // A minimized dialog is set back to Normal before it is brought to the
                    // foreground and activated.
                    if (GardadexApp.CleaningDialog.WindowState == FormWindowState.Minimized)
                    {
                        GardadexApp.CleaningDialog.WindowState = FormWindowState.Normal;
                    }
                    GardadexApp.SetForegroundWindow(GardadexApp.CleaningDialog.Handle);
                    GardadexApp.CleaningDialog.Activate();
                }
            }
        }

        /// <summary>
        /// Runs only if no second click stopped the timer first, and stops itself so it fires once
        /// per click. Nothing happens until dbInitBlock has finished, because the menu reads the
        /// feed list. It sets the new menu as the tray icon's context menu, then injects a
        /// right-button press and release.
        /// </summary>
        private void trayClick_timer_Tick(object sender, EventArgs e)
        {
            this.trayClick_timer.Stop();
            if (GardadexApp.dbInitBlock.IsFinished)
            {
                this.tray_icon.ContextMenuStrip = this.BuildMenuInterface();
                // Two INPUT records, one for the button press and one for the release; type 0
                // marks each as mouse input.
                INPUT[] pInputs = new INPUT[] { new INPUT(), new INPUT() };
                MOUSEINPUT rightButtonDown = new MOUSEINPUT();
                // SendInput flags: 0x8000 means absolute coordinates, combined here with 0x0008
                // for the right button down; the release below uses 0x0010 for right button up.
                rightButtonDown.dwFlags = 0x8008;
                rightButtonDown.dx = 0x7fff;
                rightButtonDown.dy = 0x7fff;
                rightButtonDown.time = 0;
                rightButtonDown.mouseData = 0;
                MOUSEINPUT rightButtonUp = new MOUSEINPUT();
                rightButtonUp.dwFlags = 0x8010;
                rightButtonUp.dx = 0x7fff;
                rightButtonUp.dy = 0x7fff;
                rightButtonUp.time = 0;
                rightButtonUp.mouseData = 0;
                pInputs[0] = new INPUT();
                pInputs[0].type = 0;
                pInputs[0].mi = rightButtonDown;
                pInputs[1] = new INPUT();
                pInputs[1].type = 0;
                pInputs[1].mi = rightButtonUp;
                // The last argument must be the size of a single INPUT structure, which is taken
                // from the first element.
                Win32.SendInput(2, pInputs, Marshal.SizeOf(pInputs[0]));
            }
        }

        /// <summary>
        /// Builds a new ContextMenuStrip each time and keeps it in menuInterface, which the feed
        /// menu and MouseMove handlers also use. There is one entry per feed, in sorted order, each
        /// tagged with its feed. Each entry's sub-menu is filled only when it opens.
        /// </summary>
        private ContextMenuStrip BuildMenuInterface()
        {
            this.menuInterface = new ContextMenuStrip();
            this.menuInterface.Closed += new ToolStripDropDownClosedEventHandler(this.menuInterface_Closed);
            List<GardadexFeed> feedsList = GardadexApp.FeedsList;
            // This sorts the list that GardadexApp.FeedsList returns, in place.
            feedsList.Sort();
            foreach (GardadexFeed feed in feedsList)
            {
                // A feed is listed when AllowUpdates is true, or when Ctrl is held while the menu
                // is built. Feeds with AllowUpdates false therefore appear, in gray, only with
                // Ctrl.
                if (!((ModifierKeys != Keys.Control) && !((bool) feed.AllowUpdates)))
                {
                    Image image = (feed.SiteIcon != null) ? new Icon(feed.SiteIcon, 16, 16).ToBitmap() : Resources.feed_icon;
                    // The title comes from the list view's mapper. Each & is doubled so WinForms
                    // shows it as text and not as a mnemonic marker: "Q&A" becomes "Q&&A" and
                    // displays as "Q&A".
                    ToolStripMenuItem item = (ToolStripMenuItem) this.menuInterface.Items.Add(((string) this.FeedView.ListViewer.Mapper.GetAttribute(feed, "Title")).Replace("&", "&&"), image);
                    if (Settings.Default.ChineseCharacterMode)
                    {
                        item.Font = GardadexApp.kChineseFont;
                    }
                    // The first entry gets no margin, and every later one gets a -2 top margin,
                    // which packs the rows closer together.
                    if (this.menuInterface.Items.Count == 1)
                    {
                        item.Margin = new Padding();
                    }
                    else
                    {
                        item.Margin = new Padding(0, -2, 0, 0);
                    }
                    item.Padding = new Padding(0, 0, 0, 0);
                    // Bold marks a feed that has new items and is not the selected feed.
                    if (feed.HasNew && !feed.Selected)
                    {
                        item.Font = new Font(item.Font, FontStyle.Bold);
                    }
                    if (!(bool) feed.AllowUpdates)
                    {
                        item.ForeColor = SystemColors.GrayText;
                    }
                    item.ShowShortcutKeys = false;
                    item.Tag = feed;
                    item.DropDownOpening += new EventHandler(this.menuItem_DropDownOpening);
                    item.DropDownClosed += new EventHandler(this.menuItem_DropDownClosed);
                    item.MouseUp += new MouseEventHandler(this.menuItem_MouseUp);
                    // Adding the placeholder child gives each entry a sub-menu to open, which is
                    // when menuItem_DropDownOpening loads the real items.
                    this.ResetTrayMenu(item);
                }
            }
            // When no feed passes the filter, a single disabled line stands in for an empty menu.
            if (this.menuInterface.Items.Count == 0)
            {
                ToolStripMenuItem emptyItem = new ToolStripMenuItem("You are not subscribed to any feeds.");
                emptyItem.Enabled = false;
                this.menuInterface.Items.Add(emptyItem);
            }
            return this.menuInterface;
        }

        /// <summary>
        /// A left button release acts like clicking the feed. A right button release opens the
        /// feed's own context menu, built by FeedView.BuildFeedMenu, at the cursor. AutoClose is
        /// off while that menu is shown, then turned back on. When the feed menu closes,
        /// feedMenu_Closed closes the whole tray menu as well.
        /// </summary>
        private void menuItem_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.MenuInterface_Feed_Click(sender, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                GardadexFeed feed = (GardadexFeed) ((ToolStripMenuItem) sender).Tag;
                ContextMenuStrip feedMenu = new ContextMenuStrip();
                this.FeedView.BuildFeedMenu(feedMenu.Items, feed);
                this.menuInterface.AutoClose = false;
                feedMenu.Show(Cursor.Position);
                feedMenu.Closed += new ToolStripDropDownClosedEventHandler(this.feedMenu_Closed);
                this.menuInterface.AutoClose = true;
            }
        }

        /// <summary>
        /// Closes the tray menu along with the feed menu, so both go away together; menuInterface
        /// is checked for null first.
        /// </summary>
        private void feedMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (this.menuInterface != null)
            {
                this.menuInterface.Close();
            }
        }

        /// <summary>
        /// Fills a feed's sub-menu with its newest MenuInterfaceItems items, newest first by
        /// received time. The first code block runs the query and builds the menu items. The block
        /// built by CodeBlock.NewControlBlock then replaces the placeholder children with them.
        /// Items are bold while unread, and their tooltips show the description.
        /// </summary>
        private void menuItem_DropDownOpening(object sender, EventArgs e)
        {
            int numItems = Settings.Default.MenuInterfaceItems;
            ToolStripMenuItem parentItem = (ToolStripMenuItem) sender;
            GardadexFeed feed = (GardadexFeed) parentItem.Tag;
            List<GardadexItem> items = new List<GardadexItem>(numItems);
            // Two extra slots leave room for the separator and the "More..." entry that the second
            // block adds.
            List<ToolStripItem> menuItems = new List<ToolStripItem>(numItems + 2);
            new CodeBlock(new BasicBlock(delegate {
                SqlCeCommand command = new SqlCeCommand("select * from items where feed_id = @feed_id order by received desc", new SqlCeConnection(GardadexApp.Db.ConnectionString));
                command.Parameters.AddWithValue("@feed_id", feed.Id);
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(command);
                DataTable table = new DataTable();
                // The fill starts at row 0 and takes at most numItems rows. If numItems is 0 or less,
                // no query is run and the feed shows as empty.
                if (numItems > 0)
                {
                    adapter.Fill(0, numItems, new DataTable[] { table });
                    foreach (DataRow row in table.Rows)
                    {
                        // When the feed's table is already loaded, the in-memory item is fetched
                        // by id; otherwise a new item is built from the row.
                        items.Add(feed.TableLoaded ? feed.GetItem((int) row["id"]) : GardadexItem.Create(row));
                    }
                }
                foreach (GardadexItem item in items)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Title.Replace("&", "&&"), this.ItemView.ListViewer.Mapper.GetImage(item, "Title"), new EventHandler(this.MenuInterface_Item_Click));
                    if (Settings.Default.ChineseCharacterMode)
                    {
                        menuItem.Font = GardadexApp.kChineseFont;
                    }
                    // The description is word-wrapped at 100 before being used as the tooltip.
                    menuItem.ToolTipText = WordWrap.Wrap(item.Description, 100);
                    if (menuItems.Count == 0)
                    {
                        menuItem.Margin = new Padding();
                    }
                    else
                    {
                        menuItem.Margin = new Padding(0, -2, 0, 0);
                    }
                    menuItem.Padding = new Padding(0, 0, 0, 0);
                    if (!item.IsRead)
                    {
                        menuItem.Font = new Font(menuItem.Font, FontStyle.Bold);
                    }
                    // The tag stores the feed id and item id with "|FB|" between them; feed 12 and
                    // item 345 give "12|FB|345". MenuInterface_Item_Click splits this tag back
                    // into the two ids.
                    menuItem.Tag = feed.Id.ToString() + "|FB|" + item.Id.ToString();
                    menuItems.Add(menuItem);
                }
                // The adapter, the inline connection (reached through command.Connection), the
                // command and the table are disposed once the menu items exist.
                items.Clear();
                adapter.Dispose();
                command.Connection.Dispose();
                command.Dispose();
                table.Dispose();
            })).Invoke(CodeBlock.NewControlBlock(new BasicBlock(delegate {
                // When there are items, a separator and a "More..." entry that opens the feed's
                // full list are added after them. Otherwise the sub-menu gets a single disabled
                // "This feed is empty." line.
                if (menuItems.Count > 0)
                {
                    parentItem.DropDownItems.Clear();
                    menuItems.Add(new ToolStripSeparator());
                    ToolStripMenuItem item = new ToolStripMenuItem("More...", null, new EventHandler(this.MenuInterface_FeedMore_Click)) {
                        Tag = feed,
                        Font = GardadexApp.kPlainFont
                    };
                    menuItems.Add(item);
                    parentItem.DropDownItems.AddRange(menuItems.ToArray());
                }
                else
                {
                    parentItem.DropDownItems.Clear();
                    ToolStripMenuItem emptyItem = new ToolStripMenuItem("This feed is empty.", null) {
                        Font = GardadexApp.kPlainFont,
                        Enabled = false
                    };
                    menuItems.Add(emptyItem);
                    parentItem.DropDownItems.AddRange(menuItems.ToArray());
                }
            })));
        }

        /// <summary>
        /// Putting the placeholder back on close means the next time the sub-menu opens, the
        /// database is queried again.
        /// </summary>
        private void menuItem_DropDownClosed(object sender, EventArgs e)
        {
            this.ResetTrayMenu((ToolStripMenuItem) sender);
        }

        /// <summary>
        /// Replaces all children with a single disabled "Loading..." entry; the trailing spaces
        /// make that entry wider.
        /// </summary>
        private void ResetTrayMenu(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Clear();
            ToolStripMenuItem item = new ToolStripMenuItem("Loading...                    ");
            item.Enabled = false;
            item.Font = GardadexApp.kPlainFont;
            menu.DropDownItems.Add(item);
        }

        /// <summary>
        /// Puts the normal tray menu back as the icon's context menu once the feed menu closes.
        /// </summary>
        private void menuInterface_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.tray_icon.ContextMenuStrip = this.tray_menu;
        }

        /// <summary>
        /// Selects the clicked feed and restores the main window.
        /// </summary>
        private void MenuInterface_Feed_Click(object sender, EventArgs e)
        {
            GardadexFeed feed = (GardadexFeed) ((ToolStripMenuItem) sender).Tag;
            this.SelectFeed(feed, true);
            this.RestoreState();
        }

        /// <summary>
        /// Switches to the List view mode, selects the feed and restores the window.
        /// </summary>
        private void MenuInterface_FeedMore_Click(object sender, EventArgs e)
        {
            GardadexFeed feed = (GardadexFeed) ((ToolStripMenuItem) sender).Tag;
            this.ViewMode = ViewModeOptions.List;
            this.FeedView.SelectedFeed = feed;
            this.RestoreState();
        }

        private void MenuInterface_Item_Click(object sender, EventArgs e)
        {
            // ids[0] is the feed id and ids[1] is the item id, as written by
            // menuItem_DropDownOpening.
            ToolStripItem item = (ToolStripMenuItem) sender;
            string[] ids = item.Tag.ToString().Split(new string[] { "|FB|" }, StringSplitOptions.None);
            // Assumes the tag still parses and that the feed id is present in GardadexApp.Feeds. A
            // feed removed while the menu was open would fail here.
            GardadexFeed feed = GardadexApp.Feeds[int.Parse(ids[0])];
            this.FeedView.SelectedFeed = feed;
            this.NavigateItem(feed.GetItem(int.Parse(ids[1])), true, false);
            this.RestoreState();
        }

        private void checkSpellingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.CurrentBrowserPane != null)
            {
                this.CurrentBrowserPane.Browser.Spell();
            }
        }

        /// <summary>
        /// Click handlers are attached only the first time the menu opens, which
        /// refreshMenuInitialized tracks, so opening it again never adds duplicate handlers. Each
        /// item's Tag holds minutes, while UpdateSchedule is in milliseconds: a Tag of "15" matches
        /// 15 × 60000 = 900000. "Manually" is checked when the schedule is 0. Items with a null Tag
        /// are left alone by the check loop.
        /// </summary>
        private void refreshScheduleToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (!this.refreshMenuInitialized)
            {
                foreach (ToolStripItem item in this.refreshScheduleToolStripMenuItem.DropDownItems)
                {
                    item.Click += new EventHandler(this.FeedView.UpdateScheduleMenu_Click);
                }
                this.refreshMenuInitialized = true;
            }
            if (Settings.Default.UpdateSchedule == 0)
            {
                this.manuallyToolStripMenuItem.Checked = true;
            }
            else
            {
                this.manuallyToolStripMenuItem.Checked = false;
            }
            foreach (ToolStripItem item in this.refreshScheduleToolStripMenuItem.DropDownItems)
            {
                if (item.Tag != null)
                {
                    if ((Convert.ToInt32(item.Tag) * 60000) == Settings.Default.UpdateSchedule)
                    {
                        ((ToolStripMenuItem) item).Checked = true;
                    }
                    else
                    {
                        ((ToolStripMenuItem) item).Checked = false;
                    }
                }
            }
        }

        private void creditsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new CreditsDialog().ShowDialog();
        }

        /// <summary>
        /// Selects the power tips page, maximizes the form that SelectPage returns, then shows it.
        /// </summary>
        private void powerTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.WelcomeDialog.SelectPage("power_tips.html").WindowState = FormWindowState.Maximized;
            GardadexApp.WelcomeDialog.Show();
        }

        private void purge_timer_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reading a missing key from an empty dictionary throws KeyNotFoundException, and this
        /// handler does not catch it.
        /// </summary>
        private void fakeCrashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            string value = dictionary["wrong key"];
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            new KeyboardShortcutDialog().ShowDialog();
        }

        /// <summary>
        /// This method and the Load methods below open a fixed page in a tab through Navigate, each
        /// with its own tab title.
        /// </summary>
        public void LoadFeedBeastOnline()
        {
            this.Navigate("http://vendor.example/forum/default.aspx", "FeedBeast™ Online", true);
        }

        public void LoadFeedBeastForum()
        {
            this.Navigate("http://vendor.example/forum/forums/default.aspx", "Forums - FeedBeast™ Online", true);
        }

        public void LoadTechSupport()
        {
            this.Navigate("http://vendor.example/forum/forums/AddPost.aspx?ForumID=11", "Technical Support", true);
        }

        /// <summary>
        /// The address comes from the CustomPageUrl setting.
        /// </summary>
        public void LoadStartPage()
        {
            this.Navigate(Settings.Default.CustomPageUrl, "Start Page", true);
        }

        public void LoadVideoFeed()
        {
            this.Navigate("http://www.vendor.example/videofeed.aspx", "FeedBeast™ YouTube Feed", true);
        }

        /// <summary>
        /// Unlike the other service items, this one also closes the Service menu's drop-down after
        /// navigating.
        /// </summary>
        private void feedBeastOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadFeedBeastOnline();
            this.serviceToolStripMenuItem.DropDown.Close();
        }

        private void feedBeastForumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadFeedBeastForum();
        }

        private void technicalSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadTechSupport();
        }

        private void openChatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/16.aspx", "Open Chat", true);
        }

        private void bugsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/7.aspx", "Bugs", true);
        }

        private void suggestionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/8.aspx", "Suggestions", true);
        }

        private void praiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/9.aspx", "Praise", true);
        }

        private void criticismToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/10.aspx", "Criticism", true);
        }

        private void helpDeskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/11.aspx", "Help Desk", true);
        }

        private void upcomingFeaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/12.aspx", "Upcoming Features", true);
        }

        private void programmerQuestionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/14.aspx", "Programmer Questions", true);
        }

        private void videoTutorialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://www.vendor.example/tour.aspx", "Video Tutorials", true);
        }

        private void knownIssuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Navigate("http://www.vendor.example/issues.aspx", "Known Issues", true);
        }

        private void advancedOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AdvancedOptions().ShowDialog();
        }

        /// <summary>
        /// Acts only while the notify window is visible and pinned and neither the tray menu nor
        /// the feed menu is open. The current foreground window is stored in FocusWindow before
        /// Activate runs, because activating the notify window changes which window is in the
        /// foreground.
        /// </summary>
        private void tray_icon_MouseMove(object sender, MouseEventArgs e)
        {
            if ((GardadexApp.NotifyWindow.Visible && GardadexApp.NotifyWindow.Pinned) && !this.tray_menu.Visible)
            {
                if ((this.menuInterface == null) || !this.menuInterface.Visible)
                {
                    GardadexApp.NotifyWindow.FocusWindow = GardadexApp.GetForegroundWindow();
                    GardadexApp.NotifyWindow.Activate();
                }
            }
        }

        /// <summary>
        /// Opens the same page as LoadTechSupport.
        /// </summary>
        private void technicalSupportToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            this.Navigate("http://vendor.example/forum/forums/AddPost.aspx?ForumID=11", "Technical Support", true);
        }

        /// <summary>
        /// Stores the message, the address and the beta flag for AnnounceNewVersion, and records
        /// NewVersionInfo as balloonAction. With announce set, the dialog appears right away.
        /// Otherwise the tray icon is made visible and shows a balloon for 20000 ms (20 seconds).
        /// </summary>
        public void NewVersionAvailable(string newVersionMsg, string newVersionUrl, bool isBeta, bool announce)
        {
            this.newVersionMsg = newVersionMsg;
            this.newVersionUrl = newVersionUrl;
            this.newVersionIsBeta = isBeta;
            this.balloonAction = BalloonClickAction.NewVersionInfo;
            if (announce)
            {
                this.AnnounceNewVersion();
            }
            else
            {
                this.tray_icon.Visible = true;
                this.tray_icon.ShowBalloonTip(20000, "A new version of FeedBeast is available!", "Click here for more information.", ToolTipIcon.None);
            }
        }

        /// <summary>
        /// Uses the fields that NewVersionAvailable stored. Only Yes navigates to newVersionUrl; No
        /// does nothing.
        /// </summary>
        public void AnnounceNewVersion()
        {
            DialogResult result = MessageBox.Show(this.newVersionMsg + "\n\nWould you like to update immediately?", this.newVersionIsBeta ? "A new beta version of FeedBeast™ is available!" : "A new version of FeedBeast™ is available!", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (result == DialogResult.Yes)
            {
                this.Navigate(this.newVersionUrl, "FeedBeast™ update", false);
            }
        }

        private void adSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.AdOptions.ShowDialog();
        }

        /// <summary>
        /// Marks every row in the selected feed's ItemsTable as deleted, then calls UpdateDb to
        /// write the deletions. Does nothing when no feed is selected.
        /// </summary>
        private void clearSelectedFeedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.FeedView.SelectedFeed != null)
            {
                foreach (DataRow row in this.FeedView.SelectedFeed.ItemsTable.Rows)
                {
                    row.Delete();
                }
                this.FeedView.SelectedFeed.UpdateDb();
            }
        }

        /// <summary>
        /// Calls MakePassive on every open tab except the current one.
        /// </summary>
        private void passifyBackgroundTabsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (BrowserPane pane in this.OpenTabs)
            {
                if (pane != this.CurrentBrowserPane)
                {
                    pane.MakePassive();
                }
            }
        }

        private void youTubeNewsAndPoliticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadVideoFeed();
        }

        /// <summary>
        /// Shows the balloon for the default 20000 ms.
        /// </summary>
        public void BalloonError(string title, string message, BalloonClickAction action)
        {
            this.BalloonError(title, message, action, 20000);
        }

        /// <summary>
        /// balloonAction is set before the balloon is shown, so it always matches the balloon on
        /// screen.
        /// </summary>
        public void BalloonError(string title, string message, BalloonClickAction action, int duration)
        {
            this.balloonAction = action;
            this.tray_icon.ShowBalloonTip(duration, title, message, ToolTipIcon.Warning);
        }

        /// <summary>
        /// Keeps the exception in lastException for the ShowException action and uses its message
        /// as the balloon text.
        /// </summary>
        public void BalloonException(Exception ex, string title)
        {
            this.lastException = ex;
            this.BalloonError(title, ex.Message, BalloonClickAction.ShowException);
        }

        private void synchronizeGoogleFeedsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GardadexApp.SynchronizeGoogleFeeds();
        }

        /// <summary>
        /// Runs only after database initialization has finished. It collects each feed's items that
        /// are marked new and were received after LastActivated, formatted as a SqlDateTime. When
        /// any are found, the notify window is cleared and shows them; otherwise it is left as it
        /// is.
        /// </summary>
        private void showNewArticlesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GardadexApp.dbInitBlock.IsFinished)
            {
                List<GardadexItem> items = new List<GardadexItem>();
                foreach (GardadexFeed feed in GardadexApp.FeedsList)
                {
                    items.AddRange(feed.Query("is_new = 1 and received > '" + new SqlDateTime(this.LastActivated) + "'"));
                }
                if (items.Count > 0)
                {
                    GardadexApp.NotifyWindow.ClearItems();
                    GardadexApp.NotifyWindow.Show(items);
                }
            }
        }

        /// <summary>
        /// A serializable record of one tab: its address and title, plus feed and item ids that
        /// stay null when they are not set.
        /// </summary>
        [Serializable]
        public class TabState
        {
            public string url = null;
            public string title = null;
            public int? feed_id = null;
            public int? item_id = null;
        }

        /// <summary>
        /// Stored in balloonAction to record what a click on the balloon now on screen stands for;
        /// set by NewVersionAvailable and BalloonError.
        /// </summary>
        public enum BalloonClickAction
        {
            None,
            StillRunningMessage,
            SubmitBugReport,
            NewVersionInfo,
            ShowException,
            ShowGoogleServices
        }

        /// <summary>
        /// List is the mode that the "More..." entry of the tray feed menu switches to.
        /// </summary>
        public enum ViewModeOptions
        {
            Standard,
            Alternate,
            Browser,
            List
        }
    }
}
