using System;
using System.Windows.Forms;

namespace Gardadex.Forms {
	/// <summary>
	/// A ListViewer with Add, Remove and Edit buttons below it. Add and Remove are left to the owner;
	/// Edit opens the first editable column of the selected row.
	/// </summary>
	public partial class ItemizedListViewer : UserControl {
		public event EventHandler AddButtonClick;
		public event EventHandler RemoveButtonClick;

		public ItemizedListViewer() {
			InitializeComponent();
		}

		public ListViewer ListViewer { get { return listViewer; } }
		public Button EditButton { get { return editButton; } }

		public bool MultiSelect {
			get { return listViewer.MultiSelect; }
			set { listViewer.MultiSelect = value; }
		}

		public string NoItemsText {
			get { return listViewer.NoItemsText; }
			set { listViewer.NoItemsText = value; }
		}

		void addButton_Click(object sender, EventArgs e) {
			if(AddButtonClick != null) AddButtonClick(this, e);
		}

		void removeButton_Click(object sender, EventArgs e) {
			if(RemoveButtonClick != null) RemoveButtonClick(this, e);
		}

		void editButton_Click(object sender, EventArgs e) {
			if(!listViewer.HasSelection) return;
			listViewer.EditCell(listViewer.TableModel.Selections.SelectedIndicies[0], listViewer.ColumnModel.Columns.FindIndex(c => c.Editable && c.Editor != null));
		}
	}
}
