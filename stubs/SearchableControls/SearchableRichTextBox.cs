// Stand-in for the SearchableControls rich text box, which no package registry serves: a
// RichTextBox that reports the caret's line and column and can turn Tab into spaces.
using System.Windows.Forms;

namespace SearchableControls
{
    public class SearchableRichTextBox : RichTextBox
    {
        public int spacesPerTab = 4;
        public bool useSpacesForTabs;

        /// <summary>
        /// 0-based line of the caret.
        /// </summary>
        public int currentLine
        {
            get { return GetLineFromCharIndex(SelectionStart); }
        }

        /// <summary>
        /// 0-based column of the caret.
        /// </summary>
        public int currentColumn
        {
            get { return SelectionStart - GetFirstCharIndexFromLine(currentLine); }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab && useSpacesForTabs && spacesPerTab > 0)
            {
                SelectedText = new string(' ', spacesPerTab - currentColumn % spacesPerTab);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
