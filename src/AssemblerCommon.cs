/*
 * Holds the shared state and file handling for an assembler run. A project file lists one source
 * file per line: GetFileCount counts those lines, and OpenInputFile reads line N through
 * GetFilename and appends a reader to fp, while DoInclude pushes nested include readers.
 * OpenOutputFiles derives the output names from the project path and opens them. It must run
 * before pass 2 calls InsertHeader, which writes to fp_lst. All messages and errors go through
 * MessageLineOut to the LineOut event, and LogError also counts them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace _680xAssembler
{
    /// <summary>
    /// One line of text for the Output tab, from an assembler or the debug worker.
    /// </summary>
    public delegate void EventHandler(string message);

    class AssemblerCommon
    {
        public bool uc_only;          // uppercase all output
        public bool listing;          // output a lst file 
        public bool syms;             // create a symbol table
        public bool obj;              // create an LSF file of binaries
        /// <summary>
        /// OpenOutputFiles sets bin to true whenever obj is set, and clears it again if the .STX
        /// file cannot be created.
        /// </summary>
        public bool bin;              // valid if LSF file is created
        /// <summary>
        /// OpenOutputFiles sets this to true only when obj and modemod are both set and the .MOD
        /// file opens.
        /// </summary>
        public bool os9=false;              // valid if LSF file is modemo
        public bool std;              //output a std file
        public bool modemod = false;

        public bool sourceIsFromWhimsical;

        // for images;
        public int sizeOfBinBlocks;

        /// <summary>
        /// Caps how many messages LogError stores. It must not exceed the length of error_list,
        /// which is 20, or the store would run past the array.
        /// </summary>
        public int NUMERRORS = 20;
        public string[] error_list = new string[20];
        /// <summary>
        /// Bounds curr_file, which indexes line_num, so include levels 0 to 15 each get their own
        /// line counter.
        /// </summary>
        public int NUM_INCL = 16;
        public int[] line_num = new int[16];
        public string title = "";
        public string hdr_str = "";
        public string makeFilePath = "";
        public int page_width;
        /// <summary>
        /// Number of spaces that InsertHeader writes between hdr_str and the page number.
        /// </summary>
        public int gap;
        /// <summary>
        /// Counts only the errors stored in error_list, whereas errors keeps counting past the cap.
        /// </summary>
        public int tot_errors;
        public int errors;
        /// <summary>
        /// Current include depth, used to index line_num. DoInclude increments it even when the
        /// limit stops the open.
        /// </summary>
        public int curr_file;
        public int line_cnt;
        public int page;
        /// <summary>
        /// Only pass 2 writes listing headers, and only pass 2 resets this_file, line_cnt and page
        /// in OpenInputFile.
        /// </summary>
        public int pass;
        public int pagecnt;
        public string this_file;
        /// <summary>
        /// Readers in the order they were opened: OpenInputFile appends the source file and
        /// DoInclude appends each include after it.
        /// </summary>
        public List<TextReader> fp = new List<TextReader>();
        public FileStream fp_bin;
        public FileStream fp_out;
        public FileStream fp_os9;
        public TextWriter fp_lst;
        public string operand = "";

        public string std_file = "";

        /// <summary>
        /// MessageLineOut raises this without a null check, so a handler must be attached before
        /// any message or error is sent.
        /// </summary>
        public event EventHandler LineOut;

        /// <summary>
        /// Opens the file named in operand, first as given and then relative to makeFilePath. For
        /// example, "defs.asm" with makeFilePath "C:\proj" is retried as "C:\proj\defs.asm". If the
        /// second open also throws, the finally block reports "could not include" before the outer
        /// catch logs the error.
        /// </summary>
        public int DoInclude()
        {
            // line_num is indexed only after the NUM_INCL check, so a 17th level opens nothing.
            curr_file++;

            if (curr_file < NUM_INCL)
            {
                line_num[curr_file] = 0;
                try
                {
                    TextReader fd = null;
                    string lst = "";

                    try
                    {
                        lst = operand;
                        fd = new StreamReader(File.OpenRead(operand));
                    }
                    catch
                    {
                        lst = makeFilePath + "\\" + operand;
                        fd = new StreamReader(File.OpenRead(lst));
                    }
                    finally
                    {
                        // fd is still null only when both opens failed. In that case the exception
                        // from the second open reaches the outer catch after this block runs.
                        if (fd != null)
                        {
                            fp.Add(fd);
                            MessageLineOut("  including: " + lst);
                        }
                        else
                        {
                            MessageLineOut("  could not include: " + lst);
                        }
                    }
                }
                catch (Exception e)
                {
                    LogError(String.Format("Couldn't open include file:  {0} : {1}", operand, e.Message));
                }
            }
            // Returns 1 in every case, so this value does not tell the caller whether an include
            // was opened.
            return (1);
        }

        public void MessageLineOut(string szMessage)
        {
            // Lets pending window messages run, so the Output tab can repaint between lines during
            // a long assembly.
            System.Windows.Forms.Application.DoEvents();
            LineOut(szMessage);
        }

        public void LogError(string str)
        {
            MessageLineOut(str);

            // Always shows the message, but stores it only while there is room. With NUMERRORS at
            // 20, the 21st error is shown and raises errors, but it is neither stored nor added to
            // tot_errors.
            if (errors < NUMERRORS)
            {
                error_list[errors++] = str;
                tot_errors++;
            }
            else
                errors++;
        }

        /// <summary>
        /// Returns line nWhichOne of the project file, counting from 1. A value of 0 gives "", a
        /// line past the end gives null because ReadLine returns null there, and a file that cannot
        /// be opened gives "".
        /// </summary>
        public string GetFilename(string m_projectName, int nWhichOne)
        {
            string str = "";

            try
            {
                TextReader objStream = new StreamReader(File.OpenRead(m_projectName));
                for (int i = 0; i < nWhichOne; i++)
                {
                    str = objStream.ReadLine();
                }
                objStream.Close();
            }
            catch
            {
            }

            return (str);
        }

        /// <summary>
        /// Splits a path into root, folder without the root, base name and extension. For example,
        /// "C:\proj\src\main.mak" gives "C:\", "proj\src", "main" and ".mak", and a bare "main.mak"
        /// gives empty root and folder.
        /// </summary>
        public void _splitpath_s(string filename, out string _drive, out string _dir, out string _fname, out string _ext)
        {
            _drive = Path.GetPathRoot(filename);
            _dir = Path.GetDirectoryName(filename).Substring(_drive.Length);
            _fname = Path.GetFileNameWithoutExtension(filename);
            _ext = Path.GetExtension(filename);
        }

        /// <summary>
        /// Puts every output beside the project file, with the same base name and the extensions
        /// .MXT, .STX, .MOD, .LST or .STD. With the split example above, the .MXT path is
        /// "C:\proj\src\main.MXT". When an open fails, a message is shown and the matching flag is
        /// cleared.
        /// </summary>
        public void OpenOutputFiles(string szMakefileName)
        {
            string mxt_t = "";
            string lst_t = "";
            string stx_t = "";
            string mod_t = "";

            // Nothing is opened unless at least one of obj, listing or syms is set.
            if (obj || listing || syms)
            {
                if (File.Exists(szMakefileName))
                {
                    string Drive_t;
                    string Path_t;
                    string Filename_t;
                    string Extension_t;
                    _splitpath_s(szMakefileName, out Drive_t, out Path_t, out Filename_t, out Extension_t);

                    if (Drive_t.Length != 0)
                    {
                        mxt_t += Drive_t;
                        stx_t += Drive_t;
                        mod_t += Drive_t;
                    }
                    // Adds the backslash that _splitpath_s strips from the folder part, so the
                    // base name is not glued onto the last folder name.
                    if (Path_t.Length != 0)
                    {
                        mxt_t += Path_t;
                        mxt_t += "\\";
                        stx_t += Path_t;
                        stx_t += "\\";
                        mod_t += Path_t;
                        mod_t += "\\";
                    }
                    mxt_t += Filename_t;
                    stx_t += Filename_t;
                    mod_t += Filename_t;

                    lst_t += mxt_t;
                    std_file += mxt_t;

                    mxt_t += ".MXT";
                    stx_t += ".STX";
                    mod_t += ".MOD";

                    lst_t += ".LST";
                    std_file += ".STD";

                    if (obj)
                    {
                        // bin is set before the .STX open is tried, so that a failure can clear
                        // it.
                        bin = true;

                        #region open mxt file
                        try
                        {
                            if (File.Exists(mxt_t))
                            {
                                File.Delete(mxt_t);
                            }
                            fp_out = new FileStream(mxt_t, FileMode.Create, FileAccess.Write);
                        }
                        catch (Exception e)
                        {
                            string str = string.Format("Couldn't open <{0}> for write: {1}", mxt_t, e.Message);
                            MessageLineOut(str);
                            obj = false;
                        }
                        #endregion

                        #region open STX file
                        try
                        {
                            if (File.Exists(stx_t))
                            {
                                File.Delete(stx_t);
                            }


                            fp_bin = new FileStream(stx_t, FileMode.Create, FileAccess.Write);
                        }
                        catch (Exception e)
                        {
                            string str = string.Format("Couldn't open <{0}> for write: {1}", stx_t, e.Message);
                            MessageLineOut(str);
                            bin = false;
                        }
                        #endregion
                        // The .MOD file is opened only when obj and modemod are both set.
                        if (modemod == true)
                        {
                            #region open OS9 file
                            try
                            {
                                if (File.Exists(mod_t))
                                {
                                    File.Delete(mod_t);
                                }


                                fp_os9 = new FileStream(mod_t, FileMode.Create, FileAccess.Write);
                                if (fp_os9 != null)
                                {
                                    os9 = true;
                                }
                            }
                            catch (Exception e)
                            {
                                string str = string.Format("Couldn't open <{0}> for write: {1}", mod_t, e.Message);
                                MessageLineOut(str);
                                os9 = false;
                            }
                            #endregion


                        }
                    }

                    #region open LST file
                    if (listing)
                    {
                        try
                        {
                            if (File.Exists(lst_t))
                            {
                                File.Delete(lst_t);
                            }
                            // File.OpenWrite does not truncate an existing file, so deleting the
                            // file first keeps old text from remaining past the new end.
                            fp_lst = new StreamWriter(File.OpenWrite(lst_t));

                        }
                        catch (Exception e)
                        {
                            string str = string.Format("Couldn't open <{0}> for write: {1}", lst_t, e.Message);
                            MessageLineOut(str);
                            listing = false;
                        }
                    }
                    #endregion

                    #region open .std file
                    if (syms)
                    {
                        try
                        {
                            if (File.Exists(std_file))
                            {
                                File.Delete(std_file);
                            }

                            // The .STD file is only created empty here and then closed; std_file
                            // keeps its path.
                            StreamWriter fp = new StreamWriter(File.OpenWrite(std_file));
                            fp.Close();
                        }
                        catch (Exception e)
                        {
                            string str = string.Format("Couldn't open <{0}> for write: {1}", std_file, e.Message);
                            MessageLineOut(str);
                            syms = false;
                        }
                    }
                    #endregion
                }
                else
                {
                    // When the project file is missing, a message box is shown and no output file
                    // is opened.
                    MessageBox.Show("File does not exist");
                }
            }

        }

        /// <summary>
        /// Closes the .STX, .MXT and listing streams that were opened; null ones are skipped.
        /// </summary>
        public void CloseFiles()
        {
            if (fp_bin != null)
                fp_bin.Close();

            if (fp_out != null)
                fp_out.Close();

            if (fp_lst != null)
                fp_lst.Close();
        }

        /// <summary>
        /// Returns 1 after adding a reader and 0 when the file's name is in excludeFromBuild. That
        /// check compares only the file name, with case-sensitive string equality. Open failures
        /// throw out of this method.
        /// </summary>
        public int OpenInputFile(string szMakefileName, int nWhichFile, List<string> excludeFromBuild)
        {
            int retVal = 0;
            string m_szInputFile = "";    // The file we've openned for read

            // Get filename from makefile
            m_szInputFile = GetFilename(szMakefileName, nWhichFile);

            string fileNameOnly = Path.GetFileName(m_szInputFile);

            if (!excludeFromBuild.Contains(fileNameOnly))
            {
                if (pass == 1)
                {
                    StreamReader fd = new StreamReader(File.OpenRead(m_szInputFile));
                    // Resets the line counter at the current include depth for the file being
                    // opened.
                    line_num[curr_file] = 0;
                    if (fd != null)
                    {
                        fp.Add(fd);
                        MessageLineOut(m_szInputFile);
                        retVal = 1;
                    }
                    else
                    {
                        m_szInputFile = String.Format("Couldn't open <{0}> for read", m_szInputFile);
                        MessageLineOut(m_szInputFile);
                        retVal = 0;
                    }
                }
                else
                {
                    // Pass 2 also resets this_file, line_cnt and page, and writes the first
                    // listing header before the reader is added.
                    StreamReader fd = new StreamReader(File.OpenRead(m_szInputFile));
                    line_num[curr_file] = 0;
                    this_file = m_szInputFile;
                    line_cnt = 0;
                    page = 0;
                    InsertHeader();

                    if (fd != null)
                    {
                        fp.Add(fd);
                        MessageLineOut(m_szInputFile);
                        retVal = 1;
                    }
                    else
                    {
                        m_szInputFile = String.Format("Couldn't open <{0}> for read", m_szInputFile);
                        MessageLineOut(m_szInputFile);
                        retVal = 0;
                    }

                }
            }

            return (retVal);
        }

        /// <summary>
        /// Writes a form feed, then hdr_str, gap spaces, the page number, the file name and the
        /// optional title. It then restarts line_cnt at 4. With page at 0 after OpenInputFile, the
        /// first header prints "Page 1".
        /// </summary>
        public void InsertHeader()
        {
            if (pass == 2 && listing)
            {
                page++;
                fp_lst.Write("\f");
                fp_lst.Write(hdr_str);

                for (uint i = 0; i < gap; i++)
                {
                    fp_lst.Write(" ");
                }

                fp_lst.Write(" Page {0}\n", page);
                fp_lst.Write("FILE: {0}", this_file);
                if (title.Length > 0)
                {
                    fp_lst.Write("      TITLE: {0}", title);
                }
                fp_lst.Write("\n\n");
                line_cnt = 4;
            }
        }

        /// <summary>
        /// Counts every line of the project file, blank lines included, and returns 0 if the file
        /// cannot be read. A three-line file gives 3, so OpenInputFile can be called with 1 to 3.
        /// </summary>
        public int GetFileCount(string m_projectName)
        {
            int fileCnt = 0;

            try
            {
                TextReader objStream = new StreamReader(File.OpenRead(m_projectName));
                while (objStream.ReadLine() != null)
                {
                    fileCnt++;
                }
                objStream.Close();
            }
            catch
            {
            }

            return (fileCnt);
        }
    }
}
