namespace Gardadex {
	partial class WatchwordsDialog {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.words_list = new Gardadex.Forms.ItemizedListViewer();
			this.SuspendLayout();
			// 
			// words_list
			// 
			this.words_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.words_list.Location = new System.Drawing.Point(0, 0);
			this.words_list.Name = "words_list";
			this.words_list.NoItemsText = "Click the Add button to add a watchword.";
			this.words_list.Size = new System.Drawing.Size(560, 373);
			this.words_list.TabIndex = 0;
			this.words_list.RemoveButtonClick += new System.EventHandler(this.words_list_RemoveButtonClick);
			this.words_list.AddButtonClick += new System.EventHandler(this.words_list_AddButtonClick);
			// 
			// WatchwordsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 373);
			this.Controls.Add(this.words_list);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = global::Gardadex.Properties.Resources.gardadex3_rss0;
			this.Name = "WatchwordsDialog";
			this.Text = "Watchwords";
			this.ResumeLayout(false);

		}

		Gardadex.Forms.ItemizedListViewer words_list;
		#endregion
	}
}
