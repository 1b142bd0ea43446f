// Stand-in for the DevExpress XtraTab control, which no package registry serves: a plain tab
// control with only the members that this program calls. Headers show each page's Text and a
// close button; the selected page fills the body; a page's Tooltip shows on hover.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// This stub's enum has only two values, while the DevExpress enum has further modes, such as a
    /// close button on the active page header only.
    /// </summary>
    public enum ClosePageButtonShowMode
    {
        Default,
        InAllTabPageHeaders
    }

    public interface IXtraTab
    {
        BaseTabControlViewInfo ViewInfo { get; }
    }

    public class XtraTabPage : Panel
    {
        /// <summary>
        /// Tooltip is a public field here, while DevExpress XtraTabPage declares it as a property.
        /// </summary>
        public string Tooltip = "";
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private XtraTabControl owner;
        private List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count { get { return pages.Count; } }

        public XtraTabPage this[int index] { get { return pages[index]; } }

        public void Add(XtraTabPage page)
        {
            pages.Add(page);
            page.Visible = false;
            owner.Controls.Add(page);
            if (owner.SelectedTabPage == null)
                owner.SelectedTabPage = page;
            owner.Invalidate();
        }

        public int IndexOf(XtraTabPage page)
        {
            return pages.IndexOf(page);
        }

        /// <summary>
        /// Puts the page at newIndex, counted with the page still in its old place (clamped to
        /// the end).
        /// </summary>
        public void Move(int newIndex, XtraTabPage page)
        {
            int oldIndex = pages.IndexOf(page);
            if (oldIndex < 0)
                return;
            pages.RemoveAt(oldIndex);
            if (oldIndex < newIndex)
                newIndex--;
            pages.Insert(Math.Max(0, Math.Min(newIndex, pages.Count)), page);
            owner.Invalidate();
        }

        /// <summary>
        /// Removal is internal in this stub and runs only from OnControlRemoved when a page leaves
        /// the control's Controls, while the DevExpress collection has a public Remove.
        /// </summary>
        internal void Remove(XtraTabPage page)
        {
            pages.Remove(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return new List<XtraTabPage>(pages).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XtraTabControl : Control, IXtraTab, ISupportInitialize
    {
        private const int headerHeight = 22;
        private const int closeSize = 14;
        private XtraTabPage selectedPage;
        private XtraTabPage hintPage;
        private ToolTipController defaultToolTipController;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public XtraTabPageCollection TabPages { get; private set; }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public ToolTipController ToolTipController { get; set; }

        public event EventHandler CloseButtonClick;

        /* without a controller of its own, headers show their tooltips through a default one */
        private ToolTipController Hints
        {
            get { return ToolTipController ?? (defaultToolTipController ?? (defaultToolTipController = new ToolTipController(new Container()))); }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return selectedPage; }
            set
            {
                if (value != null && TabPages.IndexOf(value) < 0)
                    return;
                selectedPage = value;
                foreach (XtraTabPage page in TabPages)
                    page.Visible = page == value;
                PerformLayout();
                Invalidate();
            }
        }

        public int SelectedTabPageIndex
        {
            get { return TabPages.IndexOf(selectedPage); }
            set { SelectedTabPage = (value >= 0 && value < TabPages.Count) ? TabPages[value] : null; }
        }

        public BaseTabControlViewInfo ViewInfo
        {
            get
            {
                BaseTabControlViewInfo info = new BaseTabControlViewInfo();
                int x = 0;
                foreach (XtraTabPage page in TabPages)
                {
                    int width = TextRenderer.MeasureText(page.Text, Font).Width + 12;
                    if (ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPageHeaders)
                        width += closeSize + 4;
                    info.HeaderInfo.AllPages.Add(new TabPageViewInfo(page, new Rectangle(x, 0, width, headerHeight)));
                    x += width;
                }
                return info;
            }
        }

        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            XtraTabHitInfo hit = new XtraTabHitInfo();
            hit.HitPoint = point;
            foreach (TabPageViewInfo header in ViewInfo.HeaderInfo.AllPages)
            {
                if (header.Bounds.Contains(point))
                    hit.Page = header.Page;
            }
            return hit;
        }

        private Rectangle CloseButtonBounds(Rectangle header)
        {
            return new Rectangle(header.Right - closeSize - 4, header.Top + (headerHeight - closeSize) / 2, closeSize, closeSize);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (selectedPage != null)
                selectedPage.Bounds = new Rectangle(0, headerHeight, Width, Math.Max(0, Height - headerHeight));
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            XtraTabPage page = e.Control as XtraTabPage;
            if (page == null)
                return;
            int index = TabPages.IndexOf(page);
            TabPages.Remove(page);
            if (page == selectedPage)
                SelectedTabPageIndex = Math.Min(index, TabPages.Count - 1);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            XtraTabHitInfo hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && hit.Page != null)
            {
                Rectangle header = ViewInfo.HeaderInfo.AllPages[TabPages.IndexOf(hit.Page)].Bounds;
                if (ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPageHeaders && CloseButtonBounds(header).Contains(e.Location))
                {
                    if (CloseButtonClick != null)
                        CloseButtonClick(hit.Page, EventArgs.Empty);
                    return;
                }
                SelectedTabPage = hit.Page;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            XtraTabPage page = CalcHitInfo(e.Location).Page;
            if (page != hintPage)
            {
                hintPage = page;
                if (page == null)
                    Hints.HideHint(this);
                else
                    Hints.ShowHint(this, page.Name, page.Tooltip, new Point(e.X, headerHeight));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hintPage = null;
            Hints.HideHint(this);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            foreach (TabPageViewInfo header in ViewInfo.HeaderInfo.AllPages)
            {
                Rectangle r = header.Bounds;
                e.Graphics.FillRectangle(header.Page == selectedPage ? SystemBrushes.Window : SystemBrushes.Control, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(e.Graphics, header.Page.Text, Font, new Point(r.X + 6, r.Y + 4), ForeColor);
                if (ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPageHeaders)
                {
                    Rectangle c = CloseButtonBounds(r);
                    e.Graphics.DrawLine(SystemPens.ControlText, c.Left + 3, c.Top + 3, c.Right - 3, c.Bottom - 3);
                    e.Graphics.DrawLine(SystemPens.ControlText, c.Left + 3, c.Bottom - 3, c.Right - 3, c.Top + 3);
                }
            }
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>
    /// Only Page and HitPoint are present here, as fields, while the DevExpress hit info also
    /// reports which part of the control was hit through its HitTest property.
    /// </summary>
    public class XtraTabHitInfo
    {
        public XtraTabPage Page;
        public Point HitPoint;
    }

    public class TabPageViewInfo
    {
        public TabPageViewInfo(XtraTabPage page, Rectangle bounds)
        {
            Page = page;
            Bounds = bounds;
        }

        public XtraTabPage Page;
        public Rectangle Bounds;
    }

    public class TabHeaderViewInfo
    {
        public List<TabPageViewInfo> AllPages = new List<TabPageViewInfo>();
    }

    public class BaseTabControlViewInfo
    {
        public TabHeaderViewInfo HeaderInfo = new TabHeaderViewInfo();
    }
}
