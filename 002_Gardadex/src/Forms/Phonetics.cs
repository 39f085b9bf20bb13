/*
 * Edits the phonetic replacements stored in application settings. Loading copies the saved array
 * into the list viewer, and closing writes the list's items back as a new array. Add and Remove
 * change only the in-memory list until the form closes. Clicking a row's cells speaks its text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gardadex.Properties;
using XPTable.Editors;
using XPTable.Events;
using LapDog.LiveObjects;

namespace Gardadex.Forms {
	public partial class Phonetics : Form {
		public Phonetics() {
			InitializeComponent();
			replacements_list.EditButton.Visible = false;
			replacements_list.ListViewer.Mapper = new PhoneticsMapper();
			replacements_list.ListViewer.CellMouseDown	+= new XPTable.Events.CellMouseEventHandler(ListViewer_CellMouseDown);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Clearing first makes the list show exactly the saved entries; a null setting leaves
			// it empty.
			replacements_list.ListViewer.Items.Clear();
			if(Settings.Default.Speech_PhoneticReplacements != null) {
				replacements_list.ListViewer.Items.AddRange(Settings.Default.Speech_PhoneticReplacements);
			}
		}

		public void Show() {
			base.Show();
			Focus();
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			// The array is sized from the item count, so closing with no rows saves an empty array
			// rather than null.
			Settings.Default.Speech_PhoneticReplacements = new PhoneticReplacement[replacements_list.ListViewer.Items.Count];
			int index = 0;
			foreach(PhoneticReplacement replacement in replacements_list.ListViewer.Items) {
				Settings.Default.Speech_PhoneticReplacements[index++] = replacement;
			}
			base.OnFormClosing(e);
		}

		void replacements_list_AddButtonClick(object sender, EventArgs e) {
			ListViewer viewer = replacements_list.ListViewer;
			viewer.Items.Add(new PhoneticReplacement());
			// Selecting the newly added last row makes SelectedItems[0] refer to it, so column 1
			// opens for editing.
			viewer.TableModel.Selections.SelectCell(viewer.TableModel.Rows[viewer.TableModel.Rows.Count - 1].Index, 0);
			viewer.EditCell(viewer.SelectedItems[0].Index, 1);
		}

		void replacements_list_RemoveButtonClick(object sender, EventArgs e) {
			foreach(XPTable.Models.Row r in replacements_list.ListViewer.SelectedItems) {
				replacements_list.ListViewer.Items.Remove((ILiveObject)r.Tag);
			}
		}

		void ListViewer_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e) {
			PhoneticReplacement replacement = (PhoneticReplacement)e.Cell.Row.Tag;
			// Clicking the cell being edited speaks nothing, so typing there stays silent.
			if(replacements_list.ListViewer.EditingCell == e.CellPos) return;
			switch(e.Column) {
				// Column 0 is spoken without phonetic substitution and column 2 with it; column 1
				// does nothing.
				case 0:
					GardadexApp.SpeakWithoutPhonetics(replacement.replace, true);
					break;
				case 1:
					break;
				case 2:
					GardadexApp.SpeakString(replacement.with, true);
					break;
			}
		}
	}
}
