/*
 * Switches among six settings panes in one window and drives each pane through its steps: Init
 * when the dialog opens from hidden, Activate when a pane is shown, VerifyClose then Save on OK,
 * Cancel on Cancel, and Close once the dialog hides. The list box holds the pane titles in the
 * same order as the panes array, so a selected index maps straight to a pane.
 */
using System;
using System.Windows.Forms;

namespace Gardadex
{
    /// <summary>
    /// The options window: pane titles at the left, the picked OptionsPane at the right. Closing
    /// hides it, so handlers on VisibleChanged stay attached.
    /// </summary>
    public partial class OptionsDialog : Form
    {
        private OptionsPane[] panes;
        private OptionsPane current;

        public OptionsDialog()
        {
            InitializeComponent();
            panes = new OptionsPane[] { generalOptionsPane, liveOptionsPane, emailOptionsPane, cleanupOptionsPane, voiceOptionsPane, googleOptionsPane };
            foreach (OptionsPane pane in panes)
            {
                panes_listBox.Items.Add(pane.Title);
            }
        }

        /// <summary>
        /// Opens the dialog at the pane with this title; the panes reload their settings when the
        /// dialog was hidden.
        /// </summary>
        public void Show(string title)
        {
            // Panes reload only when opening from hidden, so calling Show on an open dialog keeps
            // edits not yet saved.
            if (!Visible)
            {
                foreach (OptionsPane pane in panes)
                {
                    pane.Init();
                }
            }
            int index = Array.FindIndex(panes, p => p.Title == title);
            // Assigning SelectedIndex its current value raises no SelectedIndexChanged, so the
            // shown pane is activated here instead.
            if (index == panes_listBox.SelectedIndex)
            {
                current.Activate();
            }
            panes_listBox.SelectedIndex = index;
            base.Show();
            Activate();
        }

        private void panes_listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (current != null)
            {
                current.Visible = false;
            }
            current = panes[panes_listBox.SelectedIndex];
            foreach (OptionsPaneMessageBar bar in current.MessageBars)
            {
                bar.Dock = DockStyle.Top;
                current.Controls.Add(bar);
            }
            title_label.Text = current.Title;
            title_pictureBox.Image = current.Image;
            defaults_button.Enabled = current.SupportDefaults;
            current.Visible = true;
            current.Activate();
        }

        private void ok_button_Click(object sender, EventArgs e)
        {
            foreach (OptionsPane pane in panes)
            {
                // The first pane that refuses is brought forward and nothing is saved, so Save
                // runs only after every pane has passed.
                if (!pane.VerifyClose())
                {
                    panes_listBox.SelectedIndex = Array.IndexOf(panes, pane);
                    return;
                }
            }
            foreach (OptionsPane pane in panes)
            {
                pane.Save();
            }
            CloseDialog();
        }

        private void cancel_button_Click(object sender, EventArgs e)
        {
            foreach (OptionsPane pane in panes)
            {
                pane.Cancel();
            }
            CloseDialog();
        }

        private void defaults_button_Click(object sender, EventArgs e)
        {
            current.Defaults();
        }

        private void CloseDialog()
        {
            Hide();
            foreach (OptionsPane pane in panes)
            {
                pane.Close();
            }
        }

        private void OptionsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled and turned into Cancel; other close reasons go
            // ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                cancel_button_Click(sender, e);
            }
        }
    }
}
