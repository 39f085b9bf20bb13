namespace Gardadex.Forms {
	partial class Phonetics {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Phonetics));
			
			this.replacements_list = new Gardadex.Forms.ItemizedListViewer();
			this.SuspendLayout();
			// 
			// replacements_list
			// 
			this.replacements_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.replacements_list.Location = new System.Drawing.Point(0, 0);
			this.replacements_list.MultiSelect = false;
			this.replacements_list.Name = "replacements_list";
			this.replacements_list.NoItemsText = "Click the Add button to add a phonetic replacement.";
			this.replacements_list.Size = new System.Drawing.Size(492, 373);
			this.replacements_list.TabIndex = 17;
			this.replacements_list.RemoveButtonClick += new System.EventHandler(this.replacements_list_RemoveButtonClick);
			this.replacements_list.AddButtonClick += new System.EventHandler(this.replacements_list_AddButtonClick);
			// 
			// Phonetics
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 373);
			this.Controls.Add(this.replacements_list);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Phonetics";
			this.Text = "Phonetic Replacements";
			this.ResumeLayout(false);

		}

		ItemizedListViewer replacements_list;
		#endregion
	}
}
