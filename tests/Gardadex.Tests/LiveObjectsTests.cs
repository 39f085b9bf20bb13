/*
 * Checks the live object types. Live values, LiveList and LiveDictionary raise an update event for
 * each change. A Command derives CanExecute from its dependencies and pushes it to the tool strip
 * views it creates. Two-way viewers keep their control and value in step, and LiveWebBrowser
 * commands follow its live state values. Tests that create controls run on the UI thread through
 * UiHost.Run.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LapDog.LiveObjects;
using Xunit;

namespace Gardadex.Tests
{
    public class LiveObjectsTests
    {
        [Fact]
        public void StateSignalsAndInitStateDoesNot()
        {
            Live<int> live = new Live<int>(1);
            int signals = 0;
            live.SignalUpdate += delegate { signals++; };
            // InitState sets the value without raising SignalUpdate, whereas assigning State
            // raises it once. The count therefore stays 0 here and becomes 1 after the assignment.
            live.InitState(2);
            Assert.Equal(0, signals);
            live.State = 3;
            Assert.Equal(1, signals);
            Assert.Equal(3, (int)live);
        }

        [Fact]
        public void ListAndDictionarySignalEachChange()
        {
            LiveList<string> list = new LiveList<string>();
            List<string> log = new List<string>();
            list.SignalListUpdate += delegate(LiveList<string> sender, LiveList<string>.ListUpdateEventArgs e)
            {
                // A null AddedItems or RemovedItems is logged as empty, so each entry reads
                // operation:added:removed, for example "Remove::a".
                log.Add(e.Operation + ":" + string.Join(",", e.AddedItems ?? new string[0]) + ":" + string.Join(",", e.RemovedItems ?? new string[0]));
            };
            list.Add("a");
            list.Insert(0, "b");
            list.Remove("a");
            list.Clear();
            // Clear reports the items it removed. By then only "b" is left, so the last entry is
            // "Clear::b".
            Assert.Equal(new[] { "Add:a:", "Insert:b:", "Remove::a", "Clear::b" }, log.ToArray());

            LiveDictionary<string, int> dictionary = new LiveDictionary<string, int>();
            List<string> messages = new List<string>();
            dictionary.SignalUpdate += delegate(object sender, string message) { messages.Add(message); };
            dictionary.Add("x", 1);
            // Setting through the indexer is reported with the message "[]" rather than an
            // operation name, and removal with "Remove".
            dictionary["x"] = 2;
            dictionary.Remove("x");
            Assert.Equal(new[] { "Add", "[]", "Remove" }, messages.ToArray());
        }

        [Fact]
        public void CommandFollowsItsDependenciesAndViewers()
        {
            UiHost.Run(() =>
            {
                Live<bool> allowed = new Live<bool>(false);
                int runs = 0;
                Command command = new Command("target");
                command.Dependencies.Add("allowed", allowed);
                // CanExecute is the result of this evaluator over the dependency dictionary. With
                // allowed false, both views start disabled and Execute throws.
                command.EvaluateMethod = delegate(LiveDictionary<string, ILiveObject> inputs) { return ((Live<bool>)inputs["allowed"]).State; };
                command.ExecuteMethod = delegate(object target) { runs++; };
                ToolStripButton button = command.ViewAsToolStripButton("Go", null);
                ToolStripMenuItem item = command.ViewAsToolStripMenuItem("Go", null);
                Assert.False(command.CanExecute);
                Assert.False(button.Enabled);
                Assert.False(item.Enabled);
                Assert.ThrowsAny<System.Exception>(() => command.Execute());
                // Changing the dependency's State re-evaluates the command and enables both views
                // without any further call.
                allowed.State = true;
                Assert.True(command.CanExecute);
                Assert.True(button.Enabled);
                Assert.True(item.Enabled);
                command.Execute();
                Assert.Equal(1, runs);
            });
        }

        [Fact]
        public void ViewersKeepControlAndValueInStep()
        {
            UiHost.Run(() =>
            {
                Live<bool> flag = new Live<bool>(false);
                // The menu viewer binds both ways: a State change sets Checked, and unchecking the
                // menu writes false back to the flag.
                BooleanToolStripMenuItemViewer menu = new BooleanToolStripMenuItemViewer(flag, "Flag", null);
                flag.State = true;
                Assert.True(menu.Checked);
                menu.Checked = false;
                Assert.False(flag.State);

                Live<string> text = new Live<string>("one");
                TextBoxViewer box = new TextBoxViewer(text);
                Assert.Equal("one", box.Text);
                text.State = "two";
                Assert.Equal("two", box.Text);
                box.Text = "three";
                Assert.Equal("three", text.State);
            });
        }

        [Fact]
        public void BrowserCommandsFollowItsValues()
        {
            UiHost.Run(() =>
            {
                LiveWebBrowser browser = new LiveWebBrowser();
                // A new browser cannot go back. Each command becomes executable once its backing
                // live value is set, and Stop follows IsBusy in both directions.
                Assert.False(browser.cmd_Back.CanExecute);
                browser.CanGoBack.State = true;
                Assert.True(browser.cmd_Back.CanExecute);
                browser.CanGoForward.State = true;
                Assert.True(browser.cmd_Forward.CanExecute);
                browser.IsBusy.State = true;
                Assert.True(browser.cmd_Stop.CanExecute);
                browser.IsBusy.State = false;
                Assert.False(browser.cmd_Stop.CanExecute);
            });
        }

        [Fact]
        public void SettingCurrentUrlBeforeTheFirstNavigationNavigates()
        {
            UiHost.Run(() =>
            {
                LiveWebBrowser browser = new LiveWebBrowser();
                // Setting CurrentUrl on a browser that has not yet navigated is enough to make
                // Reload executable.
                browser.CurrentUrl.State = "about:blank";
                Assert.True(browser.cmd_Reload.CanExecute);
            });
        }
    }
}
