/*
 * Hosts a fixed set of panes in one form and shows exactly one at a time, chosen by its text id.
 * The constructor registers each pane through AddPane, which gives the pane a reference back to
 * the dialog, docks it hidden in pane_panel and calls its OnInit hook. ShowPane hides the previous
 * pane, copies the new pane's title and button settings onto the dialog's shared controls, then
 * shows it. Every button click is passed to the current pane, so ShowPane, or ShowDialog with an
 * id, must run before the user can press a button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gardadex.com.feedbeast.www;
using Gardadex.Registration.Panes;

namespace Gardadex.Registration
{
	/// <summary>
	/// Wizard that hosts the registration panes and shows one at a time by its Id.
	/// </summary>
	public partial class RegistrationDialog : Form
	{
		private List<RegistrationPane> panes = new List<RegistrationPane>();
		private RegistrationPane currentPane;
		private FeedBeastLive live;

		public RegistrationDialog()
		{
			InitializeComponent();
			AddPane( new WelcomePane() );
			AddPane( new UnlockPane() );
			AddPane( new RequestUnlockPane() );
			AddPane( new SuccessPane() );
		}

		public RegistrationPane CurrentPane { get { return currentPane; } }

		public Button NextButton { get { return next_button; } }

		/// <summary>
		/// The client is created the first time a pane asks for it, then reused by every later
		/// caller.
		/// </summary>
		public FeedBeastLive Live
		{
			get
			{
				if ( live == null )
					live = new FeedBeastLive();
				return live;
			}
		}

		private void AddPane( RegistrationPane pane )
		{
			pane.Dialog = this;
			pane.Dock = DockStyle.Fill;
			pane.Visible = false;
			panes.Add( pane );
			pane_panel.Controls.Add( pane );
			pane.OnInit();
		}

		public void ShowPane( string id )
		{
			// The id must match the Id of a registered pane, because Find returns null when none
			// matches.
			RegistrationPane pane = panes.Find( delegate( RegistrationPane p ) { return p.Id == id; } );
			if ( currentPane != null )
			{
				currentPane.Visible = false;
				currentPane.OnHidden();
			}
			currentPane = pane;
			// These settings are read only when a pane is shown, so later changes to a pane's
			// properties don't reach the buttons through this method.
			title_label.Text = pane.Title;
			next_button.Text = pane.NextButtonText;
			next_button.Enabled = pane.NextButtonEnabled;
			back_button.Enabled = pane.BackButtonEnabled;
			cancel_button.Enabled = pane.CancelButtonEnabled;
			unlock_button.Visible = pane.ShowUnlockButton;
			pane.Visible = true;
			pane.OnShown();
		}

		public DialogResult ShowDialog( IWin32Window owner, string paneId )
		{
			ShowPane( paneId );
			return ShowDialog( owner );
		}

		private void next_button_Click( object sender, EventArgs e )
		{
			currentPane.OnNextButtonClicked();
		}

		private void back_button_Click( object sender, EventArgs e )
		{
			currentPane.OnBackButtonClicked();
		}

		private void cancel_button_Click( object sender, EventArgs e )
		{
			currentPane.OnCancelButtonClicked();
		}

		private void unlock_button_Click( object sender, EventArgs e )
		{
			currentPane.OnUnlockButtonClicked();
		}

		/// <summary>
		/// The main window is told whenever this dialog appears or disappears, but only once it
		/// exists.
		/// </summary>
		private void RegistrationDialog_VisibleChanged( object sender, EventArgs e )
		{
			if ( GardadexApp.MainWindow != null )
				GardadexApp.MainWindow.RegistrationDialogVisibleChanged( Visible );
		}
	}
}
