namespace Gardadex.Forms {
	partial class ItemizedListViewer {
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.listViewer = new Gardadex.ListViewer();
			this.button_panel = new System.Windows.Forms.FlowLayoutPanel();
			this.editButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.listViewer)).BeginInit();
			this.button_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewer
			// 
			this.listViewer.AllowSelectAll = true;
			this.listViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewer.FullRowSelect = true;
			this.listViewer.Location = new System.Drawing.Point(0, 0);
			this.listViewer.Mapper = null;
			this.listViewer.Name = "listViewer";
			this.listViewer.Size = new System.Drawing.Size(400, 269);
			this.listViewer.TabIndex = 0;
			// 
			// button_panel
			// 
			this.button_panel.Controls.Add(this.editButton);
			this.button_panel.Controls.Add(this.removeButton);
			this.button_panel.Controls.Add(this.addButton);
			this.button_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.button_panel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.button_panel.Location = new System.Drawing.Point(0, 269);
			this.button_panel.Name = "button_panel";
			this.button_panel.Size = new System.Drawing.Size(400, 31);
			this.button_panel.TabIndex = 1;
			// 
			// editButton
			// 
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(75, 23);
			this.editButton.TabIndex = 2;
			this.editButton.Text = "&Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.TabIndex = 1;
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// addButton
			// 
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(75, 23);
			this.addButton.TabIndex = 0;
			this.addButton.Text = "&Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// ItemizedListViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listViewer);
			this.Controls.Add(this.button_panel);
			this.Name = "ItemizedListViewer";
			this.Size = new System.Drawing.Size(400, 300);
			((System.ComponentModel.ISupportInitialize)(this.listViewer)).EndInit();
			this.button_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ListViewer listViewer;
		private System.Windows.Forms.FlowLayoutPanel button_panel;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button addButton;
	}
}
