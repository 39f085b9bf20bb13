/*
 * Binds a menu item's check mark both ways to a Live<bool>: clicking toggles the check and writes
 * it to the target, and the target's update signals copy its state back.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LapDog.LiveObjects
{
    public class BooleanToolStripMenuItemViewer : ToolStripMenuItem
    {
        private Live<bool> target = null;

        public BooleanToolStripMenuItemViewer(Live<bool> target, string label, Image image)
            : base(label, image)
        {
            this.target = target;
            Checked = target.State;
            CheckOnClick = true;
            CheckedChanged += new System.EventHandler(BooleanToolStripMenuItemViewer_CheckedChanged);
            target.SignalUpdate += new UpdateDelegate(target_SignalUpdate);
            Font = SystemFonts.MenuFont;
        }

        private void BooleanToolStripMenuItemViewer_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skips the write when the target already matches, such as when target_SignalUpdate
            // set Checked, so the two handlers don't echo each other.
            if (target.State != Checked)
            {
                target.State = Checked;
            }
        }

        private void target_SignalUpdate(object sender, string message)
        {
            if (Checked != target.State)
            {
                Checked = target.State;
            }
        }
    }
}
