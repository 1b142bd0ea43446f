// Stand-in for the DevExpress tooltip controller, which no package registry serves: shows a hint
// through a plain ToolTip after raising BeforeShow.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Title and ToolTip are plain public fields in this stub, while DevExpress declares them as
    /// properties, alongside many others such as ToolTipType.
    /// </summary>
    public class ToolTipControllerShowEventArgs : System.EventArgs
    {
        public string Title;
        public string ToolTip;
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    public class ToolTipController : Component
    {
        private ToolTip toolTip = new ToolTip();

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public void ShowHint(Control control, string title, string text, Point location)
        {
            ToolTipControllerShowEventArgs e = new ToolTipControllerShowEventArgs();
            e.Title = title;
            e.ToolTip = text;
            if (BeforeShow != null)
                BeforeShow(this, e);
            if (!string.IsNullOrEmpty(e.ToolTip))
                toolTip.Show(e.ToolTip, control, location);
        }

        public void HideHint(Control control)
        {
            toolTip.Hide(control);
        }
    }
}
