using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace _680xAssembler
{
    /// <summary>
    /// XtraTabControl whose tabs can be reordered by dragging when AllowTabPageMove is set. Pages
    /// are swapped live during DragOver and restored on DragLeave.
    /// </summary>
    public class DragableTabControl : DevExpress.XtraTab.XtraTabControl
    {
        #region Private Properties

        private bool allowTabPageMove = false;
        private Rectangle mRectDragBoxFromMouseDown;
        /// <summary>
        /// stores the clicked on tabPage when dragging starts.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage originalTP;
        /// <summary>
        /// stores the original location that your draging tabpage came from
        /// 		/// </summary>
        private int originalTPLoc;
        private bool mIsDragging = false;

        System.Windows.Forms.Cursor tabMoveCursor;

        #endregion

        #region Public Properties
        /// <summary>
        /// Allows the user to re-order the tabPages.
        /// </summary>
        [DefaultValue(false), Category("Behavior"), Description("Enables the tabPages to be re-ordered.")]
        public bool AllowTabPageMove
        {
            set
            {
                allowTabPageMove = value;
                // Enabling moves also turns on AllowDrop, because the control is both the drag
                // source and the drop target.
                if (value == true)
                {
                    if (this.AllowDrop == false) //prevents going through this if's statements unless we have to.
                        this.AllowDrop = value;
                }
            }
            get
            {
                return allowTabPageMove;
            }
        }

        public delegate void tabPageMoved(object sender, TabDragEventArgs e);
        /// <summary>
        /// Fires when a tabPage has been moved to a new location.
        /// </summary>
        [
        Description("Fires when a tabPage has been moved to a new location.")
        ]
        public event tabPageMoved TabPageMoved;

        public DragableTabControl()
            : base()
        {
            try
            {

                // If the cursor resource fails to load, tabMoveCursor stays null and
                // OnGiveFeedback keeps the default cursors.
                tabMoveCursor = new System.Windows.Forms.Cursor(new System.IO.MemoryStream(Properties.Resources.CursorHand));
            }
            catch (Exception e)
            {

            }
        }


        #endregion

        /// <summary>
        /// MouseDown Event is capturing the tabPage for processing when a drag event starts from within this tabControl.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //Check that we don't already have another control dragging, if so cancel us.
            base.OnMouseDown(e);
            // The drag box is set on every press, so a drag only starts after the pointer leaves
            // SystemInformation.DragSize around the press point; a press off the tabs clears it.
            CalcRectDragBox(e.X, e.Y);

            XtraTabHitInfo hInfo = this.CalcHitInfo(new Point(e.X, e.Y));

            if (e.Button == MouseButtons.Left && hInfo.Page != null)
            {
                originalTP = hInfo.Page; //capture the tabPage before we start moving it around.
                originalTPLoc = this.FindTabIndex(originalTP); //find the original location in the tab list

            }
            else
                mRectDragBoxFromMouseDown = Rectangle.Empty;
        }
        /// <summary>
        /// Implemenation of the MouseMove event of the tabControl to start the drag.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            //check that the mouse is down and we have the proper flag
            if ((e.Button == MouseButtons.Left)
                & (allowTabPageMove == true)
                && !mRectDragBoxFromMouseDown.Equals(Rectangle.Empty)
                && !mRectDragBoxFromMouseDown.Contains(e.X, e.Y)
                )
            {
                mIsDragging = true;
                //Data gets dragged into OnDragOver event
                this.DoDragDrop(SelectedTabPage, DragDropEffects.Move);
                CalcRectDragBox(e.X, e.Y);

            }//if we have the mouse down check for X and if we have the flag to prevent accidental dragging
        }
        /// <summary>
        /// When the mouse is dragging over a tabPage, OnDragDrop will fire if the tabPage is allowed to be dropped here this gets fired.
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // NewIndex is the page's index after the live swaps made in OnDragOver, compared with
            // the index captured on mouse down.
            XtraTabPage tempTP = ((XtraTabPage)(drgevent.Data.GetData(typeof(XtraTabPage)))); //get the TabPage data
            int newLoc = this.FindTabIndex(tempTP);
            //if the page has moved, lets tell the world that the tab has moved.
            if (newLoc != originalTPLoc)
            {
                if (TabPageMoved != null)
                {
                    TabPageMoved(this, new TabDragEventArgs(tempTP, newLoc));
                }
            }
            mIsDragging = false;
        }
        /// <summary>
        /// This is the main event that fires while our tabPage is dragging over the tabControl.
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            XtraTabHitInfo hit = this.CalcHitInfo(PointToClient(new Point(drgevent.X, drgevent.Y)));
            if (hit.Page != null && mIsDragging && allowTabPageMove)
            {
                DevExpress.XtraTab.XtraTabPage objOverTabPage = hit.Page; // this is over what TabPage you are dragging over.
                // verify that the data and allow events are set only for tabPages being dragged
                if (drgevent.Data.GetDataPresent(typeof(XtraTabPage)))
                {
                    drgevent.Effect = DragDropEffects.Move;
                    //get the tabPage that is under this tabPage's drawing bounds
                    DevExpress.XtraTab.XtraTabPage tempTP = ((DevExpress.XtraTab.XtraTabPage)(drgevent.Data.GetData(typeof(DevExpress.XtraTab.XtraTabPage))));
                    int itemDragIndex = this.FindTabIndex(tempTP);
                    int dropLocationIndex = this.FindTabIndex(objOverTabPage);

                    // The swap waits until the pointer has crossed far enough, in MoveTabPages, so
                    // that it does not flip back and forth over a wider neighbour.
                    if (itemDragIndex != dropLocationIndex && drgevent.AllowedEffect == DragDropEffects.Move)
                        MoveTabPages(dropLocationIndex, itemDragIndex, hit.HitPoint.X);
                }
                else //if not the tabpage object then cancel
                    drgevent.Effect = DragDropEffects.None;
            }
            else //if the mouse left or we cant move cancel
                drgevent.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// Swaps two pages once ptX passes a threshold. E.g. dragging right from a tab at Left=100
        /// over a 60 px wide tab moves only when ptX &gt;= 160.
        /// </summary>
        private void MoveTabPages(int dropLocationIndex, int itemDragIndex, int ptX)
        {
            IXtraTab theTab = (IXtraTab)this;
            DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo viewInfo = theTab.ViewInfo;
            System.Drawing.Rectangle rFrom = viewInfo.HeaderInfo.AllPages[itemDragIndex].Bounds;
            System.Drawing.Rectangle rTo = viewInfo.HeaderInfo.AllPages[dropLocationIndex].Bounds;

            if (itemDragIndex < dropLocationIndex)  // Move the tab to the right
            {
                if (ptX < rFrom.Left + rTo.Width)   // if the pointer isn't far enoug right to move 
                {
                    return;
                }
            }
            else     // Move the tab to the left
            {
                if (ptX > rFrom.Right - rTo.Width)   // if the pointer isn't far enough right to move
                {
                    return;
                }
            }

            XtraTabPage temp = this.TabPages[itemDragIndex];
            XtraTabPage moveLoc = this.TabPages[dropLocationIndex];
            // Two Move calls swap the pages; the second uses the original index, now freed by the
            // first move.
            this.TabPages.Move(itemDragIndex, moveLoc);
            this.TabPages.Move(dropLocationIndex, temp);

            //if there is enough room for the drag and drop, then move them.
            this.SelectedTabPage = temp; //keep the focus of the moved item moving.

        }
        /// <summary>
        /// When the mouse drags the item out of the tabControl another drag/drop can occur from another place.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            //snap the page to its original position no matter where you drag it to.
            int newLoc = this.FindTabIndex(originalTP);
            // Restores the captured page to its start index, only while this control drags it. When
            // it now sits left of its start, the target index is one higher to allow for its own
            // removal.
            if (mIsDragging && newLoc != originalTPLoc)
            {
                //remove the page tab
                //insert the page 
                if (newLoc < originalTPLoc)
                {
                    this.TabPages.Move(originalTPLoc + 1, originalTP);
                }
                else
                {
                    this.TabPages.Move(originalTPLoc, originalTP);
                }
            }
            mIsDragging = false;
        }
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            base.OnGiveFeedback(gfbevent);
            if (tabMoveCursor == null) return;
            gfbevent.UseDefaultCursors = false;
            if (gfbevent.Effect == DragDropEffects.Move)
            {
                System.Windows.Forms.Cursor.Current = tabMoveCursor;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.No;
            }
        }
        /// <summary>
        /// create a new rectangle object to the mouse position this will be usefull to stop dragging when 
        /// the mouse doesn't move enough to warrent a drag.  (Clicking is sometimes considered dragging without this.)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void CalcRectDragBox(int x, int y)
        {

            System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
            // A DragSize box centred on the point, e.g. a 4x4 size at (50,50) spans 48..51 on each
            // axis.
            mRectDragBoxFromMouseDown = new Rectangle(new Point(x - (dragSize.Width / 2), y - (dragSize.Height / 2)), dragSize);
        }
        /// <summary>
        /// Gets the location of the tabPage in the tabPages collection by searching the collection for the page you want 
        /// the location of.  We do this because we only have clicked gives us the tabPage that is clicked only.
        /// </summary>
        /// <param name="tPage">XtraTabPage - the tabPage you want to find in the collection</param>
        /// <returns>int - index location in the whole collection</returns>
        private int FindTabIndex(XtraTabPage tPage)
        {
            //loop through the tabPages collecting searching for the tabPage passed in.
            if (TabPages.IndexOf(tPage) >= 0)
                return TabPages.IndexOf(tPage);
            else
                return -1;
        }


    }
    /// <summary>
    /// Payload for TabPageMoved: the moved page and its index after the move.
    /// </summary>
    public class TabDragEventArgs
    {
        private DevExpress.XtraTab.XtraTabPage tabPage;
        public DevExpress.XtraTab.XtraTabPage TabPage
        {
            get
            {
                return tabPage;
            }
            set
            {
                tabPage = value;
            }
        }
        public int NewIndex
        {
            get
            {
                return newIndex;
            }
            set
            {
                newIndex = value;
            }
        }
        private int newIndex = -1;

        public TabDragEventArgs(DevExpress.XtraTab.XtraTabPage tabPage, int newIndex)
        {
            TabPage = tabPage;
            NewIndex = newIndex;
        }
    }
}
