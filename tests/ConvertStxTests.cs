/*
 * Checks that frmConvertSTXtoRawBinary gives the same raw image from an .STX file and from an .S19
 * file holding the same data: bytes at $1000-$1001 and $1004, with the gap between filled with
 * 0xFF. Convert writes the file into a fresh project folder and sets the form's path box. It then
 * calls the private Leave and OK handlers by reflection, in the order a user leaving the box and
 * pressing OK would, checks the address range and the single gap, and reads back the .raw file
 * written beside the input.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace _680xAssembler.Tests
{
    public class ConvertStxTests
    {
        /* loads file as typing its name does, checks addresses and gaps, and returns the .raw bytes */
        private static byte[] Convert(string file, byte[] contents)
        {
            TestProject project = new TestProject();
            string path = Path.Combine(project.Folder, file);
            File.WriteAllBytes(path, contents);
            frmConvertSTXtoRawBinary form = new frmConvertSTXtoRawBinary();
            // Find with true searches nested controls, so each box is found wherever the form
            // places it.
            form.Controls.Find("textBoxFileToConvert", true)[0].Text = path;
            MainWindow.CallOn(form, "textBoxFileToConvert_Leave", form, System.EventArgs.Empty);
            Assert.Equal("1000", form.Controls.Find("textBoxLowestAddress", true)[0].Text);
            Assert.Equal("1004", form.Controls.Find("textBoxHighestAddress", true)[0].Text);
            ListView gaps = (ListView)form.Controls.Find("listViewGaps", true)[0];
            Assert.Equal("0x1002 - 0x1003", gaps.Items[0].Text);
            Assert.Single(gaps.Items);
            MainWindow.CallOn(form, "buttonOK_Click", form, System.EventArgs.Empty);
            // The output sits in the same folder under the input's name with .raw, so prog.stx
            // gives prog.raw.
            return File.ReadAllBytes(Path.Combine(project.Folder, Path.GetFileNameWithoutExtension(file) + ".raw"));
        }

        [Fact]
        public void StxFileBecomesRawWithGapsFilled()
        {
            // The two gap bytes at $1002-$1003 come out as 0xFF, and the image runs from the
            // lowest address to the highest.
            byte[] raw = Convert("prog.stx", new byte[] { 0x02, 0x10, 0x00, 0x02, 0xAA, 0xBB, 0x02, 0x10, 0x04, 0x01, 0xCC, 0x16, 0x10, 0x00 });
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xFF, 0xFF, 0xCC }, raw);

            // an empty file loads nothing
            TestProject project = new TestProject();
            // Convert can't be used here because it asserts the 1000 and 1004 addresses, so only
            // the empty gap list is checked.
            string path = Path.Combine(project.Folder, "empty.stx");
            File.WriteAllBytes(path, new byte[0]);
            frmConvertSTXtoRawBinary form = new frmConvertSTXtoRawBinary();
            form.Controls.Find("textBoxFileToConvert", true)[0].Text = path;
            MainWindow.CallOn(form, "textBoxFileToConvert_Leave", form, System.EventArgs.Empty);
            Assert.Empty(((ListView)form.Controls.Find("listViewGaps", true)[0]).Items);
        }

        [Fact]
        public void S19FileBecomesRawWithGapsFilled()
        {
            byte[] raw = Convert("prog.s19", System.Text.Encoding.ASCII.GetBytes("S1051000AABB00\r\nS1041004CC00\r\nS9031000EC\r\n"));
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xFF, 0xFF, 0xCC }, raw);
            // a header record first is skipped
            raw = Convert("head.s19", System.Text.Encoding.ASCII.GetBytes("S00600004844521B\nS1051000AABB00\r\nS1041004CC00\r\nS9031000EC\r\n"));
            Assert.Equal(new byte[] { 0xAA, 0xBB, 0xFF, 0xFF, 0xCC }, raw);
        }
    }
}
