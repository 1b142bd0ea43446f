/*
 * Loads an STX or S19 file into a 64 KB memory image and writes the span between its lowest and
 * highest loaded addresses to a raw binary file. Browsing to a file, or typing a path and leaving
 * the box, calls LoadFileToMemory. That runs LoadMemory to fill memory and mark written addresses
 * in used, then finds the address bounds and lists the unused runs between them. OK later writes
 * from lowestAddress to highestAddress, so a file has to be loaded before OK for these shared
 * fields to hold its data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace _680xAssembler {
    /// <summary>
    /// Converts a file in ST(X) format to raw binary
    /// </summary>
    public partial class frmConvertSTXtoRawBinary : Form {
        /// <summary>
        /// Bounds of the loaded data, set by LoadFileToMemory and written inclusively by
        /// buttonOK_Click.
        /// </summary>
        private int lowestAddress;
        private int highestAddress;

        /// <summary>
        /// One entry per 16-bit address: memory holds loaded values and used marks which addresses
        /// a record wrote, so only marked bytes of memory are ever written out.
        /// </summary>
        private byte[] memory = new byte[65536];
        private bool[] used = new bool[65536];
        /// <summary>
        /// Each gap found, as {first, last}; LoadFileToMemory appends to it.
        /// </summary>
        private List<int[]> gaps = new List<int[]>();

        /// <summary>
        /// Parser states for LoadMemory: GETSTX waits for a record start, GETXFER consumes a
        /// transfer or end record.
        /// </summary>
        private enum ROMLoaderStates {GETSTX = 0, GETADDR, GETLENGTH, GETDATA, GETXFER};
        /// <summary>
        /// Format chosen from the file's first bytes; with INV_FORMAT the switch in LoadMemory
        /// matches no case and nothing is loaded.
        /// </summary>
        private enum ROMFileFormat {INV_FORMAT = -1, STX_FORMAT = 0, S37_FORMAT, S19_FORMAT};

        public frmConvertSTXtoRawBinary() {
            InitializeComponent();
            // OK is enabled only while the text box names an existing file.
            SetOkButtonEnabledStatus();
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            string stxFileName = textBoxFileToConvert.Text;

            // The output goes beside the input with its extension replaced, so dir\mon.stx becomes
            // dir\mon.raw.
            string rawFileName = Path.GetDirectoryName(stxFileName) + "\\" + Path.GetFileNameWithoutExtension(stxFileName) + ".raw";

            // FileMode.Create replaces any existing file of that name.
            using (BinaryWriter binWriter = new BinaryWriter(File.Open(rawFileName, FileMode.Create, FileAccess.Write))) {
                // Both bounds are inclusive, so data at 0x1000-0x12FF gives 0x300 bytes; with
                // nothing loaded the bounds are 65536 and -1 and the file is left empty.
                for (int address = lowestAddress; address <= highestAddress; address++) {
                    if (used[address] == true) {
                        binWriter.Write(memory[address]);
                    } else {
                        // Unused addresses inside the range are filled with 0xFF, as the form's
                        // note says.
                        binWriter.Write((byte) 0xFF);
                    }
                }
                binWriter.Close();
            }
        }

        /// <summary>
        /// The form closes through the DialogResult set on the button, so the handler has nothing
        /// to do.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Parses the file with a state machine that reads one field per pass of the loop, storing
        /// each data byte in memory and marking it in used.
        /// </summary>
        private void LoadMemory(string fileName) {
            ROMLoaderStates loaderState = ROMLoaderStates.GETSTX;

            int address = 0;
            int length = 0;

            byte[] bytesRead;
            // Holds the characters of one S-record line; at most 1024 characters are gathered.
            byte[] data = new byte[1024];
            int charCount;

            // clear out used-indicator
            for (int i = 0; i < 65536; i++) {
                used[i] = false;
            }

            // FileShare.ReadWrite lets the file open while another process has it open for
            // writing.
            using (BinaryReader binaryRom = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
                ROMFileFormat rom_format = ROMFileFormat.INV_FORMAT;

                // ReadBytes returns an empty array at end of file, which both format checks below
                // test for.
                bytesRead = binaryRom.ReadBytes(1);

                // The first byte picks the format. For S records the type characters have already
                // been read at this point, so the S19 loop starts at GETLENGTH rather than GETSTX.
                // An empty file has no first byte and loads nothing.
                if (bytesRead.Length > 0 && bytesRead[0] == 0x02) {
                    rom_format = ROMFileFormat.STX_FORMAT;
                    loaderState = ROMLoaderStates.GETADDR;
                } else if (bytesRead.Length > 0 && bytesRead[0] == 0x53) {
                    // The second character gives the record type: '1', '3' or '0'.
                    bytesRead = binaryRom.ReadBytes(1);

                    if (bytesRead[0] == 0x31) {
                        rom_format = ROMFileFormat.S19_FORMAT;
                    } else if (bytesRead[0] == 0x33) {
                        rom_format = ROMFileFormat.S37_FORMAT;
                    }
                    loaderState = ROMLoaderStates.GETLENGTH;
                    // An S0 header record is read again from the start and skipped like an "SX"
                    // line.
                    if (bytesRead[0] == 0x30) {
                        rom_format = ROMFileFormat.S19_FORMAT;
                        loaderState = ROMLoaderStates.GETSTX;
                        binaryRom.BaseStream.Position = 0;
                    }
                }

                bool endOfFile = false;

                switch (rom_format) {
                    case ROMFileFormat.STX_FORMAT:
                        endOfFile = false;
                        while (endOfFile != true) {
                            switch (loaderState) {
                                // Bytes other than 0x02 and 0x16 between records are skipped one
                                // at a time.
                                case ROMLoaderStates.GETSTX:
                                    bytesRead = binaryRom.ReadBytes(1);

                                    if (bytesRead.Length != 0) {
                                        switch (bytesRead[0]) {
                                            case 0x02:
                                                loaderState = ROMLoaderStates.GETADDR;
                                                break;

                                            case 0x016:
                                                loaderState = ROMLoaderStates.GETXFER;
                                                break;
                                        }
                                    } else {
                                        endOfFile = true;
                                    }
                                    break;

                                case ROMLoaderStates.GETXFER:
                                    // The two bytes after 0x16 are read and discarded.
                                    bytesRead = binaryRom.ReadBytes(2);

                                    loaderState = ROMLoaderStates.GETSTX;
                                    break;

                                case ROMLoaderStates.GETADDR:
                                    bytesRead = binaryRom.ReadBytes(2);

                                    // Big-endian: bytes 0x12 then 0x34 give address 0x1234.
                                    address = bytesRead[0] * 0x100 + bytesRead[1];

                                    loaderState = ROMLoaderStates.GETLENGTH;
                                    break;

                                case ROMLoaderStates.GETLENGTH:
                                    bytesRead = binaryRom.ReadBytes(1);

                                    // A single byte, so a record carries 0 to 255 data bytes.
                                    length = bytesRead[0];

                                    loaderState = ROMLoaderStates.GETDATA;
                                    break;

                                case ROMLoaderStates.GETDATA:
                                    // For 02 10 00 03 AA BB CC this stores AA, BB, CC at
                                    // 0x1000-0x1002; a short read means the file ended mid-record
                                    // and loading stops.
                                    bytesRead = binaryRom.ReadBytes(length);

                                    if (bytesRead.Length == length) {
                                        for (int i = 0; i < length; i++) {
                                            memory[address + i] = bytesRead[i];
                                            used[address + i] = true;
                                        }
                                        loaderState = ROMLoaderStates.GETSTX;
                                    } else {
                                        endOfFile = true;
                                    }
                                    break;
                            }
                        }
                        break;

                    case ROMFileFormat.S19_FORMAT:
                        endOfFile = false;
                        while (endOfFile != true) {
                            switch (loaderState) {
                                case ROMLoaderStates.GETSTX:
                                    // A pair matching none of the types leaves the state at
                                    // GETSTX, so the next two characters are tried.
                                    bytesRead = binaryRom.ReadBytes(2);

                                    if (bytesRead.Length == 2) {
                                        if (Encoding.ASCII.GetString(bytesRead) == "S1") {
                                            loaderState = ROMLoaderStates.GETLENGTH;
                                        } else if (Encoding.ASCII.GetString(bytesRead) == "S9") {
                                            loaderState = ROMLoaderStates.GETXFER;
                                        } else if (Encoding.ASCII.GetString(bytesRead) == "SX" || Encoding.ASCII.GetString(bytesRead) == "S0") {
                                            // An "SX" or "S0" line is read up to its line end, at
                                            // most 1024 characters, and its contents are not used.
                                            for (charCount = 0; (charCount < 1024) && !endOfFile; charCount++) {
                                                bytesRead = binaryRom.ReadBytes(1);

                                                if (bytesRead[0] == 0x0A || bytesRead[0] == 0x0D) {
                                                    // PeekChar looks ahead without consuming, so a CRLF
                                                    // pair is taken as one line end while a lone CR is
                                                    // left alone.
                                                    if (bytesRead[0] == 0x0D && binaryRom.PeekChar() == 0x0A) {
                                                        bytesRead = binaryRom.ReadBytes(1);
                                                    }
                                                    break;
                                                } else {
                                                    data[charCount] = bytesRead[0];
                                                }
                                            }
                                            bytesRead = data;
                                        }
                                    } else {
                                        endOfFile = true;
                                    }
                                    break;

                                case ROMLoaderStates.GETLENGTH:
                                    bytesRead = binaryRom.ReadBytes(2);

                                    // The count, in two hex characters, covers the two address
                                    // bytes, the data bytes and the checksum byte.
                                    length = Convert.ToInt32(Encoding.ASCII.GetString(bytesRead), 16);
                                    loaderState = ROMLoaderStates.GETADDR;
                                    break;

                                case ROMLoaderStates.GETADDR:
                                    bytesRead = binaryRom.ReadBytes(4);

                                    // Four hex characters, e.g. "1000" gives 0x1000.
                                    address = Convert.ToInt32(Encoding.ASCII.GetString(bytesRead), 16);
                                    loaderState = ROMLoaderStates.GETDATA;
                                    break;

                                case ROMLoaderStates.GETDATA:
                                    charCount = 0;
                                    // Gathers the rest of the line up to CR or LF, consuming the
                                    // line end so the next GETSTX read lands on the following 'S'.
                                    for (int i = 0; (i < 1024) && !endOfFile; i++) {
                                        bytesRead = binaryRom.ReadBytes(1);

                                        if (bytesRead[0] == 0x0A || bytesRead[0] == 0x0D) {
                                            if (bytesRead[0] == 0x0D && binaryRom.PeekChar() == 0x0A) {
                                                bytesRead = binaryRom.ReadBytes(1);
                                            }
                                            break;
                                        } else {
                                            data[i] = bytesRead[0];
                                            charCount++;
                                        }
                                    }
                                    bytesRead = data;

                                    // For "S1131000" plus 34 characters, length is 0x13 = 19, (19
                                    // - 2) * 2 = 34 matches, and length - 3 = 16 bytes go to
                                    // 0x1000-0x100F; the checksum is not checked.
                                    if (charCount == ((length - 2) * 2)) {
                                        for (uint i = 0; i < length - 3; i++) {
                                            byte[] temp = new byte[2];
                                            temp.Initialize();
                                            // Each data byte is two hex characters taken from data
                                            // in order.
                                            temp[0] = bytesRead[i * 2];
                                            temp[1] = bytesRead[i * 2 + 1];

                                            memory[address + i] = Convert.ToByte(Encoding.ASCII.GetString(temp), 16);
                                            used[address + i] = true;
                                        }

                                        loaderState = ROMLoaderStates.GETSTX;
                                    }
                                    break;

                                case ROMLoaderStates.GETXFER:
                                    bytesRead = binaryRom.ReadBytes(2);

                                    // An S9 record gives its count, then count * 2 characters
                                    // holding the start address and checksum, which are read and
                                    // discarded.
                                    length = Convert.ToInt32(Encoding.ASCII.GetString(bytesRead), 16);

                                    bytesRead = binaryRom.ReadBytes(length * 2);

                                    if (bytesRead.Length == (length * 2)) {
                                        loaderState = ROMLoaderStates.GETSTX;
                                    } else {
                                        endOfFile = true;
                                    }
                                    break;
                            }
                        }
                        break;

                    case ROMFileFormat.S37_FORMAT:
                        endOfFile = false;
                        break;
                }
            } //using(BinaryReader binaryRom
        }

        /// <summary>
        /// Scans upward; returns 65536 when no address is used.
        /// </summary>
        private int FindFirstUsedAddress() {
            int address = 0;

            for (address = 0; address < 65536; address++) {
                if (used[address] == true) {
                    break;
                }
            }

            return address;
        }

        /// <summary>
        /// Scans downward; returns -1 when no address is used.
        /// </summary>
        private int FindLastUsedAddress() {
            int address = 65535;

            for (address = 65535; address >= 0; address--) {
                if (used[address] == true) {
                    break;
                }
            }

            return address;
        }

        /// <summary>
        /// Returns the first run of unused addresses from startAddress on as {first, last}, or {0,
        /// 0} when none is found. For data at 0x1000-0x10FF and 0x1200-0x12FF, the gap found is
        /// {0x1100, 0x11FF}.
        /// </summary>
        private int[] FindNextGap(int startAddress, int endAddress) {
            int[] gap = new int[2];
            gap[0] = 0;
            gap[1] = 0;

            // LoadFileToMemory passes highestAddress, a used address, as endAddress, so the inner
            // scan stops there at the latest.
            for (int address = startAddress; address < endAddress; address++) {
                if (used[address] == false) {
                    gap[0] = address;
                    gap[1] = endAddress;
                    address++;
                    for (; address <= endAddress; address++) {
                        if (used[address] == true) {
                            gap[1] = address - 1;
                            break;
                        }
                    }
                    // Only the first gap is returned; the caller continues the search after its
                    // end.
                    if (gap[1] != 0) {
                        break;
                    }
                }
            }

            return gap;
        }

        private void LoadFileToMemory(string fileName) {
            LoadMemory(fileName);

            lowestAddress = FindFirstUsedAddress();
            highestAddress = FindLastUsedAddress();

            // Shown as four hex digits, e.g. 4096 becomes "1000".
            textBoxLowestAddress.Text = lowestAddress.ToString("X4");
            textBoxHighestAddress.Text = highestAddress.ToString("X4");

            int address = lowestAddress;

            // For data at 0x1000-0x10FF and 0x1200-0x12FF this finds {0x1100, 0x11FF}, the search
            // restarts at 0x1200 and returns {0, 0}, ending the loop.
            int[] gap = FindNextGap(address, highestAddress);

            // The list is rebuilt on each load.
            listViewGaps.Items.Clear();

            while (gap[0] != 0 || gap[1] != 0) {
                listViewGaps.Items.Add(string.Format("0x{0} - 0x{1}", gap[0].ToString("X4"), gap[1].ToString("X4")));
                gaps.Add(gap);
                int nextAddress = gap[1] + 1;
                // highestAddress is used, so no gap can start at or after it.
                if (nextAddress >= highestAddress) {
                    break;
                }
                gap = FindNextGap(nextAddress, highestAddress);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e) {
            // The dialog is set up again on each click, with a blank starting name.
            openFileDialogSTX.DefaultExt = ".stx";
            openFileDialogSTX.FileName = "";
            openFileDialogSTX.Filter = "STX File|*.stx|All Files|*.*";
            openFileDialogSTX.FilterIndex = 1;
            openFileDialogSTX.Multiselect = false;

            if (openFileDialogSTX.ShowDialog() == DialogResult.OK) {
                textBoxFileToConvert.Text = openFileDialogSTX.FileName;

                // Loading now fills the bounds and gap list before OK can be pressed.
                LoadFileToMemory(textBoxFileToConvert.Text);

                buttonOK.Enabled = true;
            }

            // Runs after a cancelled dialog too, so OK follows whatever path is in the box.
            SetOkButtonEnabledStatus();
        }

        private void SetOkButtonEnabledStatus() {
            if (File.Exists(textBoxFileToConvert.Text)) {
                buttonOK.Enabled = true;
            } else {
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// A typed path is loaded when focus leaves the box, giving the same state as browsing to
        /// it.
        /// </summary>
        private void textBoxFileToConvert_Leave(object sender, EventArgs e) {
            if (File.Exists(textBoxFileToConvert.Text)) {
                LoadFileToMemory(textBoxFileToConvert.Text);

                buttonOK.Enabled = true;
            } else {
                buttonOK.Enabled = false;
            }
        }
    }
}
