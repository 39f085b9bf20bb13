/*
 * Exercises a ListViewer bound to a PhoneticsMapper. The tests check that its TableModel rows
 * track the Items collection, that sorting reorders and renumbers the rows, and that an in-place
 * cell edit writes back to the underlying item. Each test runs its body through UiHost.Run, so the
 * controls are created and used on the UI thread.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Gardadex.Tests
{
    public class ListViewerTests
    {
        /// <summary>
        /// The mapper is set before any item is added. The assertions below read cell 1 as the
        /// replacement's replace text and cell 3 as its with text.
        /// </summary>
        private static ListViewer NewViewer()
        {
            ListViewer viewer = new ListViewer();
            viewer.Mapper = new PhoneticsMapper();
            return viewer;
        }

        private static PhoneticReplacement Replacement(string replace, string with)
        {
            return new PhoneticReplacement { replace = replace, with = with };
        }

        /// <summary>
        /// Projects one cell of every row as a string, in current row order, so a whole column can
        /// be compared with an expected array. The cast fails if that cell's Data is not a string.
        /// </summary>
        private static string[] Column(ListViewer viewer, int column)
        {
            return viewer.TableModel.Rows.Select(r => (string)r.Cells[column].Data).ToArray();
        }

        [Fact]
        public void RowsFollowItemsAndRedrawFromTheItem()
        {
            UiHost.Run(() =>
            {
                ListViewer viewer = NewViewer();
                PhoneticReplacement a = Replacement("a", "1"), b = Replacement("b", "2");
                viewer.Items.AddRange(new[] { a, b });
                // Inserting at index 0 must put the new row first rather than append it, which is
                // why the column reads c, a, b.
                viewer.Items.Insert(0, Replacement("c", "3"));
                Assert.Equal(new[] { "c", "a", "b" }, Column(viewer, 1));
                Assert.Same(a, viewer.TableModel.Rows[1].Tag);
                viewer.Items.Remove(a);
                Assert.Equal(new[] { "c", "b" }, Column(viewer, 1));
                // Changing a field on the item does not refresh its row by itself.
                // UpdateIdentifier, given the mapper's identifier for b, redraws that row, so
                // column 3 then shows "two".
                b.with = "two";
                viewer.UpdateIdentifier(viewer.Mapper.GetIdentifier(b));
                Assert.Equal(new[] { "3", "two" }, Column(viewer, 3));
                viewer.Items.Clear();
                Assert.Empty(viewer.TableModel.Rows);
            });
        }

        [Fact]
        public void SortingByAColumnOrdersTheRows()
        {
            UiHost.Run(() =>
            {
                ListViewer viewer = NewViewer();
                viewer.Items.AddRange(new[] { Replacement("b", "1"), Replacement("c", "3"), Replacement("a", "2") });
                viewer.Sort(1, SortOrder.Ascending, true);
                Assert.Equal(new[] { "a", "b", "c" }, Column(viewer, 1));
                viewer.Sort(3, SortOrder.Descending, true);
                Assert.Equal(new[] { "3", "2", "1" }, Column(viewer, 3));
                // After the descending sort, each row's Index equals its new position, 0 to 2.
                Assert.Equal(new[] { 0, 1, 2 }, viewer.TableModel.Rows.Select(r => r.Index));
            });
        }

        [Fact]
        public void AnInPlaceEditReachesTheItem()
        {
            UiHost.Run(() =>
            {
                ListViewer viewer = NewViewer();
                PhoneticReplacement item = Replacement("old", "x");
                viewer.Items.Add(item);
                viewer.EditCell(0, 1);
                TextBox box = viewer.Controls.OfType<TextBox>().Single();
                Assert.Equal("old", box.Text);
                box.Text = "new";
                // OnKeyDown is protected on Control, so it is invoked by reflection to simulate
                // Enter in the edit box. The asserts then require the new value on the item and in
                // the cell, and the box gone from the viewer's controls.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("new", item.replace);
                Assert.Equal("new", viewer.TableModel.Rows[0].Cells[1].Data);
                Assert.Empty(viewer.Controls.OfType<TextBox>());
            });
        }
    }
}
