/*
 * Keeps a text box two-way in step with a Live<String>. Typing writes Text into the target's
 * state, and the target's signal writes its state back into Text.
 */
using System;
using System.Windows.Forms;

namespace LapDog.LiveObjects
{
   public class TextBoxViewer : TextBox
    {
        private UpdateDelegate targetUpdate;

        private Live<String> target;
        public Live<String> Target
        {
            get { return target; }
            set
            {
                // The text box is not refreshed here. It shows the new target's value only after
                // that target next signals; the old target no longer reaches it.
                if (target != null)
                {
                    // A new delegate for the same method and instance compares equal to the one
                    // added earlier, so this removes the earlier handler.
                    target.SignalUpdate -= new UpdateDelegate(target_SignalUpdate);
                }
                target = value;
                if (target != null)
                {
                    target.SignalUpdate += new UpdateDelegate(target_SignalUpdate);
                }
            }
        }

        public TextBoxViewer() : base()
        {
            Connect();
        }

        /// <summary>
        /// target must not be null here. The box starts out showing the target's current state.
        /// </summary>
        public TextBoxViewer(Live<String> target) : base()
        {
            this.target = target;
            targetUpdate = new UpdateDelegate(target_SignalUpdate);
            this.target.SignalUpdate += targetUpdate;
            Text = Target.State;
            Connect();
        }

        private void Connect()
        {
            TextChanged += new System.EventHandler(TextBoxViewer_TextChanged);
        }

        private void target_SignalUpdate(object sender, string message)
        {
            Text = Target.State;
        }

        private void TextBoxViewer_TextChanged(object sender, System.EventArgs e)
        {
            // Without a target, typing changes only the box.
            if (target != null)
            {
                target.State = Text;
            }
        }

    }
}
