/*
 * Provides a pale yellow bar that shows a small picture beside a message with clickable ranges,
 * each of which carries its own click handlers. Text, Image and Links are only stored until the
 * control loads, when OnLoad copies them into the picture box and label. Set them before the bar
 * is shown, because later changes are not pushed to the child controls. The label's one click
 * handler forwards each click to the MessageLink that was hit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Gardadex
{
    public class MessageBar : UserControl
    {
        private System.Windows.Forms.PictureBox icon;
        private System.Windows.Forms.LinkLabel message_label;

        private string text;
        [DefaultValue(""), Description("The message string that will be displayed in the message bar."), Browsable(true)]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private System.Drawing.Image image;
        [Description("The icon that appears to the left of the message string."), Browsable(true)]
        public System.Drawing.Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// A link range, with start and length counted in characters of the message, that raises
        /// its own LinkClicked event instead of sharing the label's event.
        /// </summary>
        public class MessageLink : LinkLabel.Link
        {
            public event LinkLabelLinkClickedEventHandler LinkClicked;

            public MessageLink() { }

            public MessageLink(int start, int length)
                : this(start, length, null) { }

            public MessageLink(int start, int length, LinkLabelLinkClickedEventHandler eventHandler)
                : base(start, length)
            {
                // Adding a null handler leaves the event empty, so OnLinkClicked then does
                // nothing.
                LinkClicked += eventHandler;
            }

            internal void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
            {
                if (LinkClicked != null)
                {
                    LinkClicked(this, e);
                }
            }
        }

        private List<MessageLink> links;
        [Browsable(true)]
        public List<MessageLink> Links
        {
            get
            {
                if (links == null)
                {
                    links = new List<MessageLink>();
                }

                return links;
            }
        }

        public MessageBar()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            icon.Image = Image;
            message_label.Text = Text;
            message_label.LinkClicked += new LinkLabelLinkClickedEventHandler(message_label_LinkClicked);
            // Clearing first leaves only the configured MessageLink ranges clickable in the label.
            message_label.Links.Clear();
            foreach (MessageLink ml in Links)
            {
                message_label.Links.Add(ml);
            }
        }

        void message_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageLink link = e.Link as MessageLink;
            link.OnLinkClicked(e);
        }

        #region Designer Stuff
        private void InitializeComponent()
        {
            this.icon = new System.Windows.Forms.PictureBox();
            this.message_label = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
            this.SuspendLayout();
            // 
            // icon
            // 
            this.icon.Location = new System.Drawing.Point(4, 2);
            this.icon.Name = "icon";
            this.icon.Size = new System.Drawing.Size(16, 16);
            this.icon.TabIndex = 0;
            this.icon.TabStop = false;
            // 
            // message_label
            // 
            this.message_label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.message_label.Location = new System.Drawing.Point(20, 0);
            this.message_label.Name = "message_label";
            this.message_label.Size = new System.Drawing.Size(480, 19);
            this.message_label.TabIndex = 1;
            this.message_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MessageBar
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.message_label);
            this.Controls.Add(this.icon);
            this.Name = "MessageBar";
            this.Size = new System.Drawing.Size(500, 20);
            ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }

    public class OptionsPaneMessageBar : MessageBar
    {
        public OptionsPane ParentPane
        {
            // Casts Parent, so this throws when the bar sits inside any control that is not an
            // OptionsPane.
            get { return (OptionsPane)this.Parent; }
        }

        public OptionsPaneMessageBar(string text, Image image)
            : base()
        {
            this.Text = text;
            this.Image = image;
        }
    }
}
