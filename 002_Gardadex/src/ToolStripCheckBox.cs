/*
 * Wraps a WinForms CheckBox so it can sit in a ToolStrip or StatusStrip, forwarding its main
 * properties and its CheckedChanged event.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace Gardadex
{
    /// <summary>
    /// Makes the item offered by the designer for tool strips and status strips only.
    /// </summary>
    [System.Windows.Forms.Design.ToolStripItemDesignerAvailability(
        System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ToolStrip |
        System.Windows.Forms.Design.ToolStripItemDesignerAvailability.StatusStrip)]
    public class ToolStripCheckBox : ToolStripControlHost
    {

        public ToolStripCheckBox()
            : base(new CheckBox())
        { }

        public CheckBox CheckBox
        {
            get { return Control as CheckBox; }
        }

        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { CheckBox.Checked = value; }
        }

        public CheckState CheckState
        {
            get { return CheckBox.CheckState; }
            set { CheckBox.CheckState = value; }
        }

        public ContentAlignment CheckAlign
        {
            get { return CheckBox.CheckAlign; }
            set { CheckBox.CheckAlign = value; }
        }

        public bool ThreeState
        {
            get { return CheckBox.ThreeState; }
            set { CheckBox.ThreeState = value; }
        }

        public event EventHandler CheckedChanged;

        /// <summary>
        /// The host calls this when it attaches the control; the background is made transparent and
        /// the checkbox event is relayed.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);

            CheckBox item = control as CheckBox;
            item.BackColor = Color.Transparent;
            item.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);

            CheckBox item = control as CheckBox;
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added on subscribe.
            item.CheckedChanged -= new EventHandler(CheckBox_CheckedChanged);
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Re-raises the event with this host as sender, so listeners see the strip item rather
            // than the inner CheckBox.
            if (CheckedChanged != null) CheckedChanged(this, e);
        }
    }
}
