// Stand-in for the outside JWC recent-files menu library, which no package registry here serves.
// It holds only the members that wintail calls, written from those callers: the list is shown
// inline in the owning menu at the place of a placeholder item, newest first, and kept in the
// registry under HKEY_CURRENT_USER.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace JWC
{
    public abstract class MruStripMenu
    {
        public delegate void ClickedHandler(int number, String filename);

        protected ToolStripMenuItem ownerMenuItem;
        protected ToolStripMenuItem placeholderMenuItem;
        protected ClickedHandler clickedHandler;
        protected String registryKeyName;
        protected int maxEntries;
        protected List<String> files = new List<String>();

        public MruStripMenu(ToolStripMenuItem ownerMenuItem, ToolStripMenuItem placeholderMenuItem, ClickedHandler clickedHandler, String registryKeyName, int maxEntries)
        {
            this.ownerMenuItem = ownerMenuItem;
            this.placeholderMenuItem = placeholderMenuItem;
            this.clickedHandler = clickedHandler;
            this.registryKeyName = registryKeyName;
            this.maxEntries = maxEntries;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyName))
            {
                for (int i = 0; key != null && i < maxEntries; i++)
                {
                    String filename = key.GetValue("File" + (i + 1)) as String;
                    if (filename != null)
                        files.Add(filename);
                }
            }
            ShowEntries();
        }

        public void AddFile(String filename)
        {
            if (files.Contains(filename))
                return;
            files.Insert(0, filename);
            if (files.Count > maxEntries)
                files.RemoveRange(maxEntries, files.Count - maxEntries);
            ShowEntries();
        }

        public void SetFirstFile(int number)
        {
            String filename = files[number];
            files.RemoveAt(number);
            files.Insert(0, filename);
            ShowEntries();
        }

        public void SaveToRegistry()
        {
            Registry.CurrentUser.DeleteSubKeyTree(registryKeyName, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKeyName))
            {
                for (int i = 0; i < files.Count; i++)
                    key.SetValue("File" + (i + 1), files[i]);
            }
        }

        protected abstract void ShowEntries();
    }

    public class MruStripMenuInline : MruStripMenu
    {
        private List<ToolStripMenuItem> entryMenuItems = new List<ToolStripMenuItem>();

        public MruStripMenuInline(ToolStripMenuItem ownerMenuItem, ToolStripMenuItem placeholderMenuItem, ClickedHandler clickedHandler, String registryKeyName, int maxEntries)
            : base(ownerMenuItem, placeholderMenuItem, clickedHandler, registryKeyName, maxEntries)
        {
        }

        protected override void ShowEntries()
        {
            // The entries take the placeholder's place, which stays hidden while any are listed.
            ToolStripItemCollection items = ownerMenuItem.DropDownItems;
            placeholderMenuItem.Available = files.Count == 0;
            foreach (ToolStripMenuItem item in entryMenuItems)
                items.Remove(item);
            entryMenuItems.Clear();
            for (int i = 0; i < files.Count; i++)
            {
                int number = i;
                ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + files[i]);
                item.Click += (sender, e) => clickedHandler(number, files[number]);
                items.Insert(items.IndexOf(placeholderMenuItem) + 1 + i, item);
                entryMenuItems.Add(item);
            }
        }
    }
}
