namespace Gardadex.Registration
{
	partial class RegistrationDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.title_label = new System.Windows.Forms.Label();
			this.pane_panel = new System.Windows.Forms.Panel();
			this.back_button = new System.Windows.Forms.Button();
			this.next_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.unlock_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// title_label
			// 
			this.title_label.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold );
			this.title_label.Location = new System.Drawing.Point( 12, 9 );
			this.title_label.Name = "title_label";
			this.title_label.Size = new System.Drawing.Size( 476, 24 );
			this.title_label.TabIndex = 0;
			// 
			// pane_panel
			// 
			this.pane_panel.Location = new System.Drawing.Point( 12, 40 );
			this.pane_panel.Name = "pane_panel";
			this.pane_panel.Size = new System.Drawing.Size( 476, 278 );
			this.pane_panel.TabIndex = 1;
			// 
			// unlock_button
			// 
			this.unlock_button.Location = new System.Drawing.Point( 12, 330 );
			this.unlock_button.Name = "unlock_button";
			this.unlock_button.Size = new System.Drawing.Size( 90, 23 );
			this.unlock_button.TabIndex = 5;
			this.unlock_button.Text = "&Unlock...";
			this.unlock_button.Click += new System.EventHandler( this.unlock_button_Click );
			// 
			// back_button
			// 
			this.back_button.Location = new System.Drawing.Point( 236, 330 );
			this.back_button.Name = "back_button";
			this.back_button.Size = new System.Drawing.Size( 80, 23 );
			this.back_button.TabIndex = 2;
			this.back_button.Text = "<< &Back";
			this.back_button.Click += new System.EventHandler( this.back_button_Click );
			// 
			// next_button
			// 
			this.next_button.Location = new System.Drawing.Point( 322, 330 );
			this.next_button.Name = "next_button";
			this.next_button.Size = new System.Drawing.Size( 80, 23 );
			this.next_button.TabIndex = 3;
			this.next_button.Text = "Next >>";
			this.next_button.Click += new System.EventHandler( this.next_button_Click );
			// 
			// cancel_button
			// 
			this.cancel_button.Location = new System.Drawing.Point( 408, 330 );
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.Size = new System.Drawing.Size( 80, 23 );
			this.cancel_button.TabIndex = 4;
			this.cancel_button.Text = "Cancel";
			this.cancel_button.Click += new System.EventHandler( this.cancel_button_Click );
			// 
			// RegistrationDialog
			// 
			this.ClientSize = new System.Drawing.Size( 500, 365 );
			this.Controls.Add( this.unlock_button );
			this.Controls.Add( this.cancel_button );
			this.Controls.Add( this.next_button );
			this.Controls.Add( this.back_button );
			this.Controls.Add( this.pane_panel );
			this.Controls.Add( this.title_label );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FeedBeast™ Registration";
			this.VisibleChanged += new System.EventHandler( this.RegistrationDialog_VisibleChanged );
			this.ResumeLayout( false );
		}

		#endregion

		internal System.Windows.Forms.Label title_label;
		private System.Windows.Forms.Panel pane_panel;
		private System.Windows.Forms.Button back_button;
		private System.Windows.Forms.Button next_button;
		private System.Windows.Forms.Button cancel_button;
		private System.Windows.Forms.Button unlock_button;
	}
}
