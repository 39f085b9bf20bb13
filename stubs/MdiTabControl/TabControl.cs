// Stand-in for the MdiTabControl library: a tab strip whose pages are forms shown below it.
namespace MdiTabControl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class TabPage
    {
        private TabControl owner;

        public TabPage(TabControl owner, Form form)
        {
            this.owner = owner;
            this.Form = form;
        }

        public Form Form { get; private set; }

        public void Select()
        {
            this.owner.TabPages.SelectedTab = this;
        }
    }

    public class TabPageCollection : IEnumerable
    {
        private TabControl owner;
        private List<TabPage> pages = new List<TabPage>();
        private TabPage selected;

        public TabPageCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.pages.Count; }
        }

        public TabPage this[int index]
        {
            get { return this.pages[index]; }
        }

        public int SelectedIndex
        {
            get { return this.pages.IndexOf(this.selected); }
        }

        public TabPage SelectedTab
        {
            get { return this.selected; }
            set
            {
                this.selected = value;
                foreach (TabPage page in this.pages)
                {
                    page.Form.Visible = page == value;
                }
                this.owner.Invalidate();
            }
        }

        /// <summary>
        /// Hosts the form in the page area and selects it; closing (disposing) the form removes its tab.
        /// </summary>
        public TabPage Add(Form form)
        {
            TabPage page = new TabPage(this.owner, form);
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            form.TextChanged += delegate { this.owner.Invalidate(); };
            form.Disposed += delegate { this.Remove(page); };
            this.pages.Add(page);
            this.owner.Controls.Add(form);
            this.SelectedTab = page;
            return page;
        }

        private void Remove(TabPage page)
        {
            int index = this.pages.IndexOf(page);
            if (index < 0)
            {
                return;
            }
            this.pages.RemoveAt(index);
            this.owner.Controls.Remove(page.Form);
            if (page == this.selected)
            {
                this.SelectedTab = this.pages.Count == 0 ? null : this.pages[Math.Min(index, this.pages.Count - 1)];
            }
            this.owner.Invalidate();
        }

        public IEnumerator GetEnumerator()
        {
            return this.pages.GetEnumerator();
        }
    }

    public class TabControl : Control
    {
        private const int StripHeight = 24;

        public TabControl()
        {
            this.TabPages = new TabPageCollection(this);
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public TabPageCollection TabPages { get; private set; }

        /// <summary>Draws a line along the top edge of the strip.</summary>
        public bool TopSeparator { get; set; }

        public void BeginUpdate()
        {
            this.SuspendLayout();
        }

        public void EndUpdate()
        {
            this.ResumeLayout();
        }

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, StripHeight, this.Width, Math.Max(0, this.Height - StripHeight)); }
        }

        private int TabWidth
        {
            get { return Math.Max(1, Math.Min(180, (this.Width - 4) / Math.Max(1, this.TabPages.Count))); }
        }

        private TabPage TabAt(Point point)
        {
            int index = (point.X - 2) / this.TabWidth;
            return (point.Y < StripHeight && point.X >= 2 && index < this.TabPages.Count) ? this.TabPages[index] : null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = this.TabWidth;
            for (int i = 0; i < this.TabPages.Count; i++)
            {
                TabPage page = this.TabPages[i];
                Rectangle tab = new Rectangle(2 + i * width, 3, width - 2, StripHeight - 3);
                e.Graphics.FillRectangle(page == this.TabPages.SelectedTab ? SystemBrushes.Window : SystemBrushes.ControlLight, tab);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab);
                TextRenderer.DrawText(e.Graphics, page.Form.Text, this.Font, tab, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            if (this.TopSeparator)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, this.Width, 0);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TabPage page = this.TabAt(e.Location);
            if (page != null && e.Button == MouseButtons.Left)
            {
                page.Select();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (this.TabAt(e.Location) == null)
            {
                base.OnMouseDoubleClick(e);
            }
        }
    }
}
