// Stand-in for the Pabo.MozBar side bar library: a vertical list of picture items, one selected.
namespace Pabo.MozBar
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public enum MozItemColor
    {
        Background
    }

    public enum MozItemState
    {
        Normal,
        Focus,
        Selected
    }

    public class MozItemEventArgs : EventArgs
    {
        public MozItemEventArgs(MozItem item)
        {
            this.MozItem = item;
        }

        public MozItem MozItem { get; private set; }
    }

    public delegate void MozItemEventHandler(object sender, MozItemEventArgs e);

    /// <summary>Image list indexes, or images, for each state of an item.</summary>
    public class MozItemImages
    {
        public int Normal = -1, Focus = -1, Selected = -1;
        public Image NormalImage, FocusImage, SelectedImage;
    }

    public class MozItem : Control
    {
        private bool hover;

        public MozItem()
        {
            this.Images = new MozItemImages();
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public MozItemImages Images { get; private set; }

        private MozPane Pane
        {
            get { return this.Parent as MozPane; }
        }

        private MozItemState State
        {
            get { return (this.Pane != null && this.Pane.SelectedItem == this) ? MozItemState.Selected : this.hover ? MozItemState.Focus : MozItemState.Normal; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.hover = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.hover = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.Pane.SelectItem(this.Pane.GetIndex(this));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            MozItemState state = this.State;
            Image image = state == MozItemState.Selected ? this.Images.SelectedImage : state == MozItemState.Focus ? this.Images.FocusImage : this.Images.NormalImage;
            int index = state == MozItemState.Selected ? this.Images.Selected : state == MozItemState.Focus ? this.Images.Focus : this.Images.Normal;
            ImageList list = this.Pane == null ? null : this.Pane.ImageList;
            if (image == null && list != null && index >= 0 && index < list.Images.Count)
            {
                image = list.Images[index];
            }
            if (state != MozItemState.Normal)
            {
                e.Graphics.FillRectangle(state == MozItemState.Selected ? SystemBrushes.ControlDark : SystemBrushes.ControlLight, this.ClientRectangle);
            }
            int top = 4;
            if (image != null)
            {
                e.Graphics.DrawImage(image, (this.Width - image.Width) / 2, top, image.Width, image.Height);
                top += image.Height + 2;
            }
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Rectangle(0, top, this.Width, this.Height - top), this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
        }
    }

    public class MozPane : Control, ISupportInitialize
    {
        public event MozItemEventHandler ItemSelected;

        public MozPane()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ImageList ImageList { get; set; }

        public ButtonBorderStyle BorderStyle { get; set; }

        public Control.ControlCollection Items
        {
            get { return this.Controls; }
        }

        public MozItem SelectedItem { get; private set; }

        public int GetIndex(MozItem item)
        {
            return this.Controls.IndexOf(item);
        }

        public void SelectItem(int index)
        {
            this.SelectedItem = (MozItem)this.Controls[index];
            foreach (Control item in this.Controls)
            {
                item.Invalidate();
            }
            if (this.ItemSelected != null)
            {
                this.ItemSelected(this, new MozItemEventArgs(this.SelectedItem));
            }
        }

        /// <summary>Selects the item whose Tag equals the given text.</summary>
        public void SelectItem(string tag)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (tag.Equals(this.Controls[i].Tag))
                {
                    this.SelectItem(i);
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int top = 2;
            foreach (Control item in this.Controls)
            {
                item.SetBounds(2, top, this.Width - 4, item.Height);
                top += item.Height + 2;
            }
            base.OnLayout(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark, this.BorderStyle);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
