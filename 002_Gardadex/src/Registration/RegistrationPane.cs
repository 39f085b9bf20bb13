/*
 * Base page of a registration wizard hosted by RegistrationDialog. Each pane describes its title,
 * an identifier used by ShowPane, and the text and enabled state of the wizard buttons. The
 * internal virtual hooks are the pane's reactions to dialog events. By default Unlock switches to
 * the pane with id "Unlock", and Cancel clears the UnlockPending setting and closes the dialog.
 * Dialog must be set before either of these runs.
 */
using System.Windows.Forms;

namespace Gardadex.Registration
{
	[System.ComponentModel.DesignerCategory( "Code" )]
	public class RegistrationPane : UserControl
	{
		public RegistrationPane()
		{
			InitializeComponent();
		}

		private string title;
		private string id;
		private string nextButtonText = "Next >>";
		private bool nextButtonEnabled = true;
		private bool backButtonEnabled = true;
		private bool cancelButtonEnabled = true;
		private bool showUnlockButton = false;

		[System.ComponentModel.Category( "Appearance" )]
		public string Title
		{
			get { return title; }
			set
			{
				// The dialog's title label changes at once only when this pane is the one
				// currently shown; otherwise only the field is updated.
				title = value;
				if ( (Dialog != null) && (Dialog.CurrentPane == this) )
					Dialog.title_label.Text = title;
			}
		}

		[System.ComponentModel.Description( "Gets or sets the programmer-defined string used to identify the pane when calling ShowPane() or ShowDialog()." )]
		[System.ComponentModel.Category( "Behavior" )]
		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.DefaultValue( "Next >>" )]
		public string NextButtonText
		{
			get { return nextButtonText; }
			// Unlike Title, these button properties only store the value and do not update the
			// dialog's buttons themselves.
			set { nextButtonText = value; }
		}

		[System.ComponentModel.Category( "Behavior" )]
		[System.ComponentModel.DefaultValue( true )]
		public bool NextButtonEnabled
		{
			get { return nextButtonEnabled; }
			set { nextButtonEnabled = value; }
		}

		[System.ComponentModel.Category( "Behavior" )]
		[System.ComponentModel.DefaultValue( true )]
		public bool BackButtonEnabled
		{
			get { return backButtonEnabled; }
			set { backButtonEnabled = value; }
		}

		[System.ComponentModel.Category( "Behavior" )]
		[System.ComponentModel.DefaultValue( true )]
		public bool CancelButtonEnabled
		{
			get { return cancelButtonEnabled; }
			set { cancelButtonEnabled = value; }
		}

		[System.ComponentModel.Category( "Appearance" )]
		[System.ComponentModel.DefaultValue( false )]
		public bool ShowUnlockButton { get { return showUnlockButton; } set { showUnlockButton = value; } }

		public RegistrationDialog Dialog { get { return dialog; } set { dialog = value; } }

		[System.ComponentModel.Browsable( false )]
		private RegistrationDialog dialog;

		internal virtual void OnInit()
		{
		}

		internal virtual void OnShown()
		{
		}

		internal virtual void OnHidden()
		{
		}

		internal virtual void OnNextButtonClicked()
		{
		}

		internal virtual void OnBackButtonClicked()
		{
		}

		internal virtual void OnUnlockButtonClicked()
		{
			// If Dialog has not been set, this throws NullReferenceException.
			Dialog.ShowPane( "Unlock" );
		}

		internal virtual void OnCancelButtonClicked()
		{
			// The pending-unlock flag is cleared before the dialog closes.
			Properties.Settings.Default.UnlockPending = false;
			Dialog.Close();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RegistrationPane
			// 
			this.Name = "RegistrationPane";
			this.Size = new System.Drawing.Size( 476, 258 );
			this.ResumeLayout( false );
		}

		#endregion
	}
}
