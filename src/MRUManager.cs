/*
 * Keeps up to ten names in the current user's registry as values named "0", "1" and so on, most
 * recent first, and mirrors them as items under a menu. Every change reads the whole list, edits
 * it in memory, deletes and rewrites the key, then rebuilds the menu from the registry, so the
 * menu shows what was stored. The subclass reuses all of this under a different subkey.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace _680xAssembler
{
    /// <summary>
    /// Most recently used list shown under a menu item and kept in the registry under
    /// SOFTWARE\programName\subKeyName, most recent first, with a Clear item at the end.
    /// </summary>
    public class MRUManager
    {
        private ToolStripMenuItem parentMenuItem;
        private Action<object, EventArgs> onRecentFileClick;
        private Action<object, EventArgs> onClearRecentFilesClick;
        private string registryKeyName;
        /// <summary>
        /// Bounds both reading and writing: indexes past 9 are never read, and a longer list is cut
        /// to ten when written.
        /// </summary>
        private int maxNumberOfFiles = 10;

        public MRUManager(ToolStripMenuItem parentMenuItem, string programName, Action<object, EventArgs> onRecentFileClick, Action<object, EventArgs> onClearRecentFilesClick)
            : this(parentMenuItem, programName, "MRU", onRecentFileClick, onClearRecentFilesClick)
        {
        }

        protected MRUManager(ToolStripMenuItem parentMenuItem, string programName, string subKeyName, Action<object, EventArgs> onRecentFileClick, Action<object, EventArgs> onClearRecentFilesClick)
        {
            this.parentMenuItem = parentMenuItem;
            this.onRecentFileClick = onRecentFileClick;
            this.onClearRecentFilesClick = onClearRecentFilesClick;
            // For example, programName "Asm" gives SOFTWARE\Asm\MRU, opened under
            // HKEY_CURRENT_USER.
            registryKeyName = "SOFTWARE\\" + programName + "\\" + subKeyName;
            // Building the menu here makes the parent item show the stored list, or only the Clear
            // item, from the start.
            RefreshRecentFilesMenu();
        }

        private List<string> ReadRecentFiles()
        {
            List<string> files = new List<string>();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName))
            {
                if (key != null)
                {
                    // Reading stops at the first index without a string value, so a gap at "3"
                    // hides "4" onward; a missing key yields an empty list.
                    for (int i = 0; i < maxNumberOfFiles; i++)
                    {
                        string value = key.GetValue(i.ToString()) as string;
                        if (value == null)
                            break;
                        files.Add(value);
                    }
                }
            }
            return files;
        }

        private void WriteRecentFiles(List<string> files)
        {
            // Deleting the key before writing removes leftover higher indexes when the list
            // shrinks; false makes a missing key no error.
            Registry.CurrentUser.DeleteSubKeyTree(registryKeyName, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKeyName))
            {
                for (int i = 0; i < files.Count && i < maxNumberOfFiles; i++)
                    key.SetValue(i.ToString(), files[i]);
            }
            RefreshRecentFilesMenu();
        }

        private void RefreshRecentFilesMenu()
        {
            parentMenuItem.DropDownItems.Clear();
            foreach (string file in ReadRecentFiles())
            {
                ToolStripItem item = parentMenuItem.DropDownItems.Add(file);
                // Each file item shares one handler; its sender is the clicked item, whose Text is
                // the file name.
                item.Click += new System.EventHandler(onRecentFileClick);
            }
            if (parentMenuItem.DropDownItems.Count > 0)
                parentMenuItem.DropDownItems.Add(new ToolStripSeparator());
            // The Clear item is added even for an empty list, and goes through the handler below,
            // which empties the registry before the caller's callback runs.
            parentMenuItem.DropDownItems.Add("Clear list").Click += new System.EventHandler(onClearRecentFilesClick_handler);
        }

        private void onClearRecentFilesClick_handler(object sender, EventArgs e)
        {
            ClearRecentFiles();
            if (onClearRecentFilesClick != null)
                onClearRecentFilesClick(sender, e);
        }

        public void AddRecentFile(string fileName)
        {
            List<string> files = ReadRecentFiles();
            // Remove drops one case-sensitive match, so adding "a" to "b","a" gives "a","b" and
            // this path never adds duplicates.
            files.Remove(fileName);
            files.Insert(0, fileName);
            WriteRecentFiles(files);
        }

        public void RemoveRecentFile(string fileName)
        {
            List<string> files = ReadRecentFiles();
            // A name not in the list still causes a rewrite and menu rebuild with the same
            // contents.
            files.Remove(fileName);
            WriteRecentFiles(files);
        }

        public void ClearRecentFiles()
        {
            WriteRecentFiles(new List<string>());
        }
    }

    /// <summary>
    /// Most recently used projects: the same list logic, kept under its own registry key, so every
    /// menu built on it shows the same projects.
    /// </summary>
    public class MRPManager : MRUManager
    {
        /// <summary>
        /// Identical behavior under the "MRP" subkey, so projects and files are stored apart.
        /// </summary>
        public MRPManager(ToolStripMenuItem parentMenuItem, string programName, Action<object, EventArgs> onRecentFileClick, Action<object, EventArgs> onClearRecentFilesClick)
            : base(parentMenuItem, programName, "MRP", onRecentFileClick, onClearRecentFilesClick)
        {
        }
    }
}
