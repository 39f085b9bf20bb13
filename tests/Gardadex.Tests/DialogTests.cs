/*
 * UI tests of the dialogs and custom controls, run on the UI host with the main window already
 * started by the static constructor. They find controls by name at any depth, press buttons with
 * PerformClick, and call protected handlers such as OnKeyPress through reflection.
 * Settings.Default and the app's feeds and database are shared by all tests, so tests that change
 * a setting put it back afterwards.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Gardadex.Dialogs;
using Gardadex.Properties;
using Xunit;

namespace Gardadex.Tests
{
    public class DialogTests
    {
        static DialogTests()
        {
            UiHost.StartWindow();
        }

        /// <summary>
        /// Finds the first control with that name at any depth and clicks it; a missing name throws
        /// on the [0] index.
        /// </summary>
        static void Click(Control form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void OptionsOkSavesAGeneralOptionAndCancelLeavesIt()
        {
            UiHost.Run(() =>
            {
                bool before = Settings.Default.ShowSplashScreen;
                OptionsDialog dialog = GardadexApp.OptionsDialog;
                dialog.Show("General Options");
                CheckBox box = (CheckBox)dialog.Controls.Find("showSplashScreen_checkBox", true)[0];
                box.Checked = !before;
                Click(dialog, "cancel_button");
                Assert.Equal(before, Settings.Default.ShowSplashScreen);
                // Reopening after Cancel must show the saved value again, so Show reloads the
                // controls from the settings.
                dialog.Show("General Options");
                Assert.Equal(before, box.Checked);
                box.Checked = !before;
                Click(dialog, "ok_button");
                Assert.False(dialog.Visible);
                Assert.Equal(!before, Settings.Default.ShowSplashScreen);
                // Put back because Settings.Default is shared with the other tests.
                Settings.Default.ShowSplashScreen = before;
            });
        }

        [Fact]
        public void CleanUpDeletesOldArticlesButKeepsFlaggedUnreadAndNoted()
        {
            GardadexFeed feed = null;
            UiHost.Run(() => feed = GardadexApp.IdentifyFeed("http://127.0.0.1:1/cleanup.xml", "Cleanup", true, false));
            DateTime old = DateTime.Now.AddDays(-90);
            using (SqlCeConnection conn = GardadexApp.Db.CreateConnection())
            {
                foreach (object[] item in new[] { new object[] { "old", old, false, "" }, new object[] { "flagged", old, true, "" },
                    new object[] { "noted", old, false, "a note" }, new object[] { "recent", DateTime.Now, false, "" } })
                {
                    // Rows are inserted straight into the items table, all of them unread; "old"
                    // is 90 days old, past the 30-day limit set below.
                    SqlCeCommand cmd = new SqlCeCommand("insert into items (feed_id, title, received, is_read, flagged, deleted, note) values (@feed_id, @title, @received, 0, @flagged, 0, @note)", conn);
                    cmd.Parameters.AddWithValue("@feed_id", feed.Id);
                    cmd.Parameters.AddWithValue("@title", item[0]);
                    cmd.Parameters.AddWithValue("@received", item[1]);
                    cmd.Parameters.AddWithValue("@flagged", item[2]);
                    cmd.Parameters.AddWithValue("@note", item[3]);
                    cmd.ExecuteNonQuery();
                }
            }
            // Only age-based deletion is turned on, with flagged and noted articles kept. "old" is
            // unread too and is still expected to go, so being unread alone does not keep an
            // article.
            Settings.Default.Cleanup_HasMaxFeeds = Settings.Default.Cleanup_DeleteOldFeeds = false;
            Settings.Default.Cleanup_HasMaxArticles = Settings.Default.Cleanup_RemoveDeletedArticles = false;
            Settings.Default.Cleanup_DeleteOldArticles = Settings.Default.Cleanup_DontDeleteUnreadFlagged = Settings.Default.Cleanup_DontDeleteNotes = true;
            Settings.Default.Cleanup_DeleteArticlesOlderThan = TimeSpan.FromDays(30);
            CleaningDialog dialog = null;
            UiHost.Run(() => (dialog = GardadexApp.CleaningDialog).CleanUpAsync());
            // CleanUpAsync returns at once, and the wait for IsDisposed relies on the dialog
            // disposing itself when the cleanup is done.
            Assert.True(UiHost.WaitFor(() => dialog.IsDisposed));
            // "1 = 1" is a condition that every row meets, so this lists all of the feed's
            // remaining items.
            Assert.Equal(new[] { "flagged", "noted", "recent" }, feed.Query("1 = 1").Select(i => i.Title).OrderBy(t => t));
        }

        [Fact]
        public void CleanUpNowRemovesOldUnsubscribedFeedsAndKeepsSubscribedOnes()
        {
            GardadexFeed kept = null, old = null;
            UiHost.Run(() =>
            {
                kept = GardadexApp.IdentifyFeed("http://127.0.0.1:1/kept.xml", "Kept", true, false);
                old = GardadexApp.IdentifyFeed("http://127.0.0.1:1/old.xml", "Old", false, false);
            });
            Settings.Default.Cleanup_HasMaxFeeds = false;
            Settings.Default.Cleanup_DeleteOldFeeds = true;
            // An age of zero makes any unsubscribed feed old enough, and ShowDialog finishes the
            // cleanup before Run returns.
            Settings.Default.Cleanup_DeleteFeedsOlderThan = TimeSpan.Zero;
            UiHost.Run(() => GardadexApp.CleaningDialog.ShowDialog());
            Assert.True(old.Deleted);
            Assert.Contains(kept, GardadexApp.FeedsList);
            Assert.DoesNotContain(old, GardadexApp.FeedsList);
            Assert.Null(GardadexApp.GetFeedFromUrl("http://127.0.0.1:1/old.xml"));
            Settings.Default.Cleanup_DeleteOldFeeds = false;
        }

        [Fact]
        public void AWatchwordAddedInTheDialogIsSaved()
        {
            UiHost.Run(() =>
            {
                WatchwordsDialog dialog = GardadexApp.WatchwordsDialog;
                dialog.Show();
                Click(dialog, "addButton");
                ListViewer viewer = (ListViewer)dialog.Controls.Find("listViewer", true)[0];
                viewer.Controls.OfType<TextBox>().Single().Text = "kumquat";
                // The count check expects the word typed into the viewer's only TextBox to be
                // saved once EditCell(-1, -1) is called.
                viewer.EditCell(-1, -1);
                dialog.Close();
            });
            Assert.Equal(1, GardadexApp.Db.Scalar<int>("select count(*) from watchwords_global where word = 'kumquat'"));
        }

        [Fact]
        public void ASpanSetBeforeThePickerLoadsKeepsItsUnitAndBackspaceReachesTheBox()
        {
            UiHost.Run(() =>
            {
                TimeSpanPicker picker = new TimeSpanPicker();
                // The span is set before the picker is on a form, and it must come through Show
                // (and so the form's Load) with its day unit unchanged.
                picker.TimeSpan = TimeSpan.FromDays(30);
                using (Form form = new Form())
                {
                    form.Controls.Add(picker);
                    form.Show();
                    Assert.Equal(TimeSpan.FromDays(30), picker.TimeSpan);
                    KeyPressEventArgs backspace = new KeyPressEventArgs('\b');
                    // OnKeyPress is protected, so reflection raises it on the inner text box;
                    // Handled staying false means the picker lets backspace reach the box.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picker.Controls.Find("value_textBox", false)[0], new object[] { backspace });
                    Assert.False(backspace.Handled);
                }
            });
        }

        [Fact]
        public void NewTagsAreListedAMessageLinkClicksAndAHiddenSpringBoxSizes()
        {
            UiHost.Run(() =>
            {
                using (Form form = new Form())
                {
                    TagSelector tags = new TagSelector();
                    form.Controls.Add(tags);
                    bool clicked = false;
                    OptionsPaneMessageBar bar = new OptionsPaneMessageBar("Read more", null);
                    // The link covers characters 0 to 3, the word "Read" in "Read more".
                    bar.Links.Add(new MessageBar.MessageLink(0, 4, delegate { clicked = true; }));
                    form.Controls.Add(bar);
                    ToolStrip strip = new ToolStrip();
                    ToolStripSpringTextBox box = new ToolStripSpringTextBox();
                    strip.Items.Add(box);
                    form.Controls.Add(strip);
                    form.Show();
                    tags.Tags = new System.Collections.Generic.List<string> { "news", "tech" };
                    // The unselected list must show only "sport", so a second assignment replaces
                    // the earlier tags instead of adding to them.
                    tags.Tags = new System.Collections.Generic.List<string> { "sport" };
                    Assert.Equal(new object[] { "sport" }, ((ListBox)tags.Controls.Find("unselected_tags_list", false)[0]).Items.Cast<object>());
                    LinkLabel label = bar.Controls.OfType<LinkLabel>().Single();
                    // OnLinkClicked is protected, so it is invoked by reflection with the first
                    // link to act as a user's click.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
                    Assert.True(clicked);
                    box.Visible = false;
                    // Asking a hidden spring box for its size must simply not throw.
                    box.GetPreferredSize(System.Drawing.Size.Empty);
                }
            });
        }

        [Fact]
        public void AMessageForAClosedCleanupDialogIsDropped()
        {
            UiHost.Run(() =>
            {
                CleaningDialog dialog = new CleaningDialog();
                dialog.Dispose();
                // MessageLabel is non-public; setting it after Dispose must not throw, and the
                // message is dropped.
                typeof(CleaningDialog).GetProperty("MessageLabel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, "Cleaning", null);
            });
        }
    }
}
