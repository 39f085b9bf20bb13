/*
 * Moves the general options between their controls and stored values, held either in the
 * application settings or in toggles on the main window. Init copies each stored value into its
 * control, Defaults resets only the controls, and Save writes the controls back and then calls the
 * base Save. The startup combo box controls whether the custom URL text box and the Current Page
 * button are enabled, and Activate checks the button again.
 */
using System;
using System.Windows.Forms;

namespace Gardadex
{
    public partial class GeneralOptionsPane : OptionsPane
    {
        /// <summary>
        /// These values match the order of the startup combo box items (0 to 4), because
        /// SelectedIndex is cast straight to and from this enum, so reordering either list breaks
        /// the mapping.
        /// </summary>
        public enum LoadOptions : int { LoadFeedBeastOnline = 0, LoadFeedBeastForum = 1, LoadYouTubeVideoFeed = 2, LoadCustomStartPage = 3, DontLoadAnyTabs = 4 }

        public GeneralOptionsPane()
        {
            InitializeComponent();
        }

        public override void Init()
        {
            base.Init();

            showSplashScreen_checkBox.Checked = Gardadex.Properties.Settings.Default.ShowSplashScreen;
            startUpInTray_checkBox.Checked = Gardadex.Properties.Settings.Default.StartUpInTray;
            restoreTabs_checkBox.Checked = Gardadex.Properties.Settings.Default.RestoreTabs;
            // Setting SelectedIndex here raises SelectedIndexChanged, which enables or disables
            // the URL box and the Current Page button to match the stored option before the user
            // sees the pane.
            startup_comboBox.SelectedIndex = Gardadex.Properties.Settings.Default.StartupLoadOption;
            customPageUrl_textBox.Text = Gardadex.Properties.Settings.Default.CustomPageUrl;
            startAtStartup_checkBox.Checked = Gardadex.Properties.Settings.Default.RunAtStartup;
            showPopups_checkBox.Checked = Gardadex.Properties.Settings.Default.ShowPopupNotifications;
            closeToTray_checkBox.Checked = Gardadex.Properties.Settings.Default.CloseToTray;
            warnCleanFeeds_checkBox.Checked = Gardadex.Properties.Settings.Default.WarnOnCleanFeeds;
            showDiscoveryBar_checkBox.Checked = Gardadex.Properties.Settings.Default.ShowDiscoveryBar;
            deleteDuplicates_checkBox.Checked = Gardadex.Properties.Settings.Default.DeleteDuplicateArticles;
            showItemCount_checkBox.Checked = Gardadex.Properties.Settings.Default.ShowFeedItemCount;

            // These values come from main-window objects rather than Settings, and Save writes
            // them back through their State property.
            showListViewToolTips_checkBox.Checked = GardadexApp.MainWindow.ShowToolTips;
            feedHomePage_radioButton.Checked = GardadexApp.MainWindow.NavigateOnBrowse;
            feedSummary_radioButton.Checked = Gardadex.Properties.Settings.Default.ShowFeedSummary;
            // The "do nothing" choice is never stored; it is rebuilt as the case where neither
            // other feed option is set, e.g. home page false and summary false gives nothing true.
            feedNothing_radioButton.Checked = !feedHomePage_radioButton.Checked && !feedSummary_radioButton.Checked;
            feedMaximize_checkBox.Checked = Gardadex.Properties.Settings.Default.MaximizeFeeds;
            articleNewTab_radioButton.Checked = GardadexApp.MainWindow.OpenArticlesInNewTab;
            // Only the new-tab choice is stored, so the current-tab button is always its inverse.
            articleCurrentTab_radioButton.Checked = !articleNewTab_radioButton.Checked;
            articleMaximize_checkBox.Checked = Gardadex.Properties.Settings.Default.MaximizeArticles;
            openTabsInBackground_checkBox.Checked = Gardadex.Properties.Settings.Default.OpenTabsInBackground;
            // NumericUpDown rejects a Value outside its range, so the stored counts must fit 1–10
            // for columns and 0–1000 for menu items.
            columns_upDown.Value = Gardadex.Properties.Settings.Default.NewspaperColumns;
            menuItems_numeric.Value = Gardadex.Properties.Settings.Default.MenuInterfaceItems;
        }

        /// <summary>
        /// Defaults only changes the controls; nothing is stored until Save runs.
        /// </summary>
        public override void Defaults()
        {
            showSplashScreen_checkBox.Checked = true;
            startUpInTray_checkBox.Checked = false;
            restoreTabs_checkBox.Checked = true;
            // The custom page URL is left as typed.
            startup_comboBox.SelectedIndex = (int)LoadOptions.LoadFeedBeastOnline;
            startAtStartup_checkBox.Checked = true;
            showPopups_checkBox.Checked = true;
            closeToTray_checkBox.Checked = true;
            warnCleanFeeds_checkBox.Checked = true;
            showDiscoveryBar_checkBox.Checked = true;
            deleteDuplicates_checkBox.Checked = true;
            showItemCount_checkBox.Checked = true;
            showListViewToolTips_checkBox.Checked = true;
            feedHomePage_radioButton.Checked = false;
            feedSummary_radioButton.Checked = false;
            feedNothing_radioButton.Checked = true;
            feedMaximize_checkBox.Checked = false;
            articleNewTab_radioButton.Checked = false;
            articleCurrentTab_radioButton.Checked = true;
            articleMaximize_checkBox.Checked = false;
            openTabsInBackground_checkBox.Checked = true;
            // Both defaults fall inside the designer ranges: 3 is within 1–10 and 30 is within
            // 0–1000.
            columns_upDown.Value = 3;
            menuItems_numeric.Value = 30;
        }

        public override void Save()
        {
            Gardadex.Properties.Settings.Default.ShowSplashScreen = showSplashScreen_checkBox.Checked;
            Gardadex.Properties.Settings.Default.StartUpInTray = startUpInTray_checkBox.Checked;
            Gardadex.Properties.Settings.Default.RestoreTabs = restoreTabs_checkBox.Checked;
            // The index is stored as an int, so the stored value is the matching LoadOptions
            // number.
            Gardadex.Properties.Settings.Default.StartupLoadOption = startup_comboBox.SelectedIndex;
            Gardadex.Properties.Settings.Default.CustomPageUrl = customPageUrl_textBox.Text;
            Gardadex.Properties.Settings.Default.RunAtStartup = startAtStartup_checkBox.Checked;
            Gardadex.Properties.Settings.Default.ShowPopupNotifications = showPopups_checkBox.Checked;
            Gardadex.Properties.Settings.Default.CloseToTray = closeToTray_checkBox.Checked;
            Gardadex.Properties.Settings.Default.WarnOnCleanFeeds = warnCleanFeeds_checkBox.Checked;
            Gardadex.Properties.Settings.Default.ShowDiscoveryBar = showDiscoveryBar_checkBox.Checked;
            Gardadex.Properties.Settings.Default.DeleteDuplicateArticles = deleteDuplicates_checkBox.Checked;
            Gardadex.Properties.Settings.Default.ShowFeedItemCount = showItemCount_checkBox.Checked;

            GardadexApp.MainWindow.ShowToolTips.State = showListViewToolTips_checkBox.Checked;
            // Only the home-page and summary radio buttons are saved, and "do nothing" is kept as
            // both being false, which Init reads back as the third choice.
            GardadexApp.MainWindow.NavigateOnBrowse.State = feedHomePage_radioButton.Checked;
            Gardadex.Properties.Settings.Default.ShowFeedSummary = feedSummary_radioButton.Checked;
            Gardadex.Properties.Settings.Default.MaximizeFeeds = feedMaximize_checkBox.Checked;
            // The current-tab radio button is not saved, because Init derives it as the inverse of
            // this value.
            GardadexApp.MainWindow.OpenArticlesInNewTab.State = articleNewTab_radioButton.Checked;
            Gardadex.Properties.Settings.Default.MaximizeArticles = articleMaximize_checkBox.Checked;
            Gardadex.Properties.Settings.Default.OpenTabsInBackground = openTabsInBackground_checkBox.Checked;
            // The decimal Value is cast to int, since both settings are stored as whole counts.
            Gardadex.Properties.Settings.Default.NewspaperColumns = (int)columns_upDown.Value;
            Gardadex.Properties.Settings.Default.MenuInterfaceItems = (int)menuItems_numeric.Value;

            // Called last, so it runs only after every setting above has been assigned.
            base.Save();
        }

        public override void Activate()
        {
            base.Activate();
            // The main window and its current browser pane may differ between activations, so the
            // button state is worked out again each time.
            UpdateCurrentPageButton();
        }

        private void watchwords_button_Click(object sender, EventArgs e)
        {
            GardadexApp.WatchwordsDialog.Show();
        }

        private void currentPage_button_Click(object sender, EventArgs e)
        {
            // When there is no main window or browser pane, the button disables itself instead of
            // copying a URL.
            if (GardadexApp.MainWindow != null &&
                GardadexApp.MainWindow.CurrentBrowserPane != null)
            {
                customPageUrl_textBox.Text = GardadexApp.MainWindow.CurrentBrowserPane.UrlString;
            }
            else
            {
                currentPage_button.Enabled = false;
            }
        }

        private void startup_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 (no selection) casts to a value outside the enum and simply falls
            // through to the disabled case.
            LoadOptions loadOption = (LoadOptions)startup_comboBox.SelectedIndex;
            if (loadOption == LoadOptions.LoadCustomStartPage)
            {
                customPageUrl_textBox.Enabled = true;
            }
            else
            {
                customPageUrl_textBox.Enabled = false;
            }
            UpdateCurrentPageButton();
        }

        private void UpdateCurrentPageButton()
        {
            // The button is only useful when a custom page is chosen.
            if ((LoadOptions)startup_comboBox.SelectedIndex == LoadOptions.LoadCustomStartPage)
            {
                // The button is enabled only when a custom page is chosen and there is a browser
                // pane to copy the URL from.
                currentPage_button.Enabled = GardadexApp.MainWindow != null && GardadexApp.MainWindow.CurrentBrowserPane != null;
            }
            else
            {
                currentPage_button.Enabled = false;
            }
        }
    }
}
