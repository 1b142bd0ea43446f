using System;
using System.Windows.Forms;

namespace _680xAssembler
{
    /// <summary>
    /// Options > Set the size of binary blocks: the most data bytes one .STX block holds, 1 to 255.
    /// </summary>
    public partial class SetSizeOfBinBlocks : Form
    {
        public SetSizeOfBinBlocks()
        {
            InitializeComponent();
        }

        public int CurrentSize
        {
            get
            {
                return (int)numericUpDownSize.Value;
            }
            set
            {
                numericUpDownSize.Value = Math.Max(numericUpDownSize.Minimum, Math.Min(numericUpDownSize.Maximum, value));
            }
        }
    }
}
