using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SyreDex
{
    // Management, View and Help menus
    public partial class frmMain
    {
        // The table sections of a custom interface file and the grids they set
        private static readonly Dictionary<string, GridType> interfaceTableGrids = new Dictionary<string, GridType>
        {
            { "pelvanix interface devices", GridType.PARALLEL_DEVICE_INTERFACE },
            { "tsi1000 systems", GridType.TSI_SYSTEMS },
            { "gpi inputs configuration", GridType.GPI_INPUT_CFG },
            { "gpi outputs configuration", GridType.GPI_OUTPUT_CFG },
            { "gpi output control expression configuration", GridType.GPI_OUTPUT_CONTROL_EXPRESSIONS }
        };

        // What the applied custom interface hid, shown again before another is applied
        private List<ToolStripItem> interfaceHiddenMenuItems = new List<ToolStripItem>();
        // The area tabs in the designer's order, so that a tab shown again goes back in its place
        private List<TabPage> areaTabPages;

        #region Management menu

        /// <summary>
        /// Shows the custom interface dialog; when it closes, the file it last opened or saved is
        /// applied.
        /// </summary>
        private void customizeInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EndGridEdit();
            string interfaceFile;
            using (frmCustomInterface customInterface = new frmCustomInterface())
            {
                customInterface.ShowDialog(this);
                interfaceFile = customInterface.LastFile;
            }
            if (interfaceFile != null)
            {
                ApplyCustomInterface(interfaceFile);
            }
        }

        /// <summary>
        /// Applies a custom interface file as frmCustomInterface writes it: [menu] and [tabs] show
        /// or hide menu items and area tabs, and each table's section gives its access and, one
        /// hide_columns line a page, its grid's pages of hidden columns. Names this window does not
        /// have are passed over. False, with nothing changed, when the file is unreadable or not
        /// a custom interface file.
        /// </summary>
        public bool ApplyCustomInterface(string fileName)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to read " + fileName + "\n\n" + ex.Message, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The header comes before any other section or key
            foreach (string line in lines)
            {
                string entry = line.Trim();
                if (entry.Length > 0 && entry[0] != ';')
                {
                    if (entry != "[PELVANIX Configuration Editor Custom Interface]")
                    {
                        MessageBox.Show(this, fileName + " is not a custom interface file.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;
                }
            }

            EndGridEdit();
            // Everything shown and open first, as the dialog's New leaves it
            foreach (ToolStripItem item in interfaceHiddenMenuItems)
            {
                item.Visible = true;
                item.Enabled = true;
            }
            interfaceHiddenMenuItems.Clear();
            if (areaTabPages == null)
            {
                areaTabPages = new List<TabPage>();
                foreach (TabPage page in areaSelectionTab.TabPages)
                {
                    areaTabPages.Add(page);
                }
            }
            List<TabPage> hiddenTabs = new List<TabPage>();
            Dictionary<DynamicTableGridView, List<int[]>> columnPages = new Dictionary<DynamicTableGridView, List<int[]>>();
            foreach (GridType gridType in interfaceTableGrids.Values)
            {
                GetGridView(gridType).AccessToTable = true;
                columnPages[GetGridView(gridType)] = new List<int[]>();
            }

            string section = "";
            foreach (string line in lines)
            {
                string entry = line.Trim();
                if (entry.StartsWith("[") && entry.EndsWith("]"))
                {
                    section = entry.Substring(1, entry.Length - 2);
                    continue;
                }
                string[] keyValue = entry.Split('=');
                if (entry.Length == 0 || entry[0] == ';' || keyValue.Length != 2)
                {
                    continue;
                }
                bool shown;
                GridType gridType;
                if (section == "menu")
                {
                    ToolStripItem item = FindMenuItem(mainMenu.Items, keyValue[0]);
                    if (item != null && bool.TryParse(keyValue[1], out shown) && !shown)
                    {
                        // Hidden items lose their shortcut keys too
                        item.Visible = false;
                        item.Enabled = false;
                        interfaceHiddenMenuItems.Add(item);
                    }
                }
                else if (section == "tabs")
                {
                    TabPage page = areaTabPages.Find(p => p.Name == keyValue[0]);
                    if (page != null && bool.TryParse(keyValue[1], out shown) && !shown)
                    {
                        hiddenTabs.Add(page);
                    }
                }
                else if (interfaceTableGrids.TryGetValue(section, out gridType))
                {
                    DynamicTableGridView grid = GetGridView(gridType);
                    if (keyValue[0] == "access_page" && bool.TryParse(keyValue[1], out shown))
                    {
                        grid.AccessToTable = shown;
                    }
                    else if (keyValue[0] == "hide_columns")
                    {
                        List<int> hidden = new List<int>();
                        foreach (string column in keyValue[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            int index;
                            if (int.TryParse(column.Trim(), out index))
                            {
                                hidden.Add(index);
                            }
                        }
                        columnPages[grid].Add(hidden.ToArray());
                    }
                }
            }

            foreach (KeyValuePair<DynamicTableGridView, List<int[]>> pages in columnPages)
            {
                pages.Key.InterfaceTemplate.SetHiddenColumnPages(pages.Value);
            }
            List<TabPage> shownTabs = areaTabPages.FindAll(p => !hiddenTabs.Contains(p));
            bool tabsChanged = shownTabs.Count != areaSelectionTab.TabPages.Count;
            for (int i = 0; !tabsChanged && i < shownTabs.Count; i++)
            {
                tabsChanged = areaSelectionTab.TabPages[i] != shownTabs[i];
            }
            if (tabsChanged)
            {
                areaSelectionTab.TabPages.Clear();
                areaSelectionTab.TabPages.AddRange(shownTabs.ToArray());
            }
            return true;
        }

        private static ToolStripItem FindMenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripItem found = item.Name == name ? item : null;
                if (found == null && item is ToolStripMenuItem)
                {
                    found = FindMenuItem(((ToolStripMenuItem)item).DropDownItems, name);
                }
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the shown grid's next page of columns.
        /// </summary>
        private void moreColumnsButton_Click(object sender, EventArgs e)
        {
            if (currentGridView != null)
            {
                EndGridEdit();
                currentGridView.InterfaceTemplate.ShowNextPage();
            }
        }

        /// <summary>
        /// Edits the Config settings. GPI expressions hold their input numbers as shown, so a
        /// changed address base moves them with it; the grids show the new numbers at once.
        /// </summary>
        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EndGridEdit();
            bool beganAtZero = Config.GPIIOAddressBeginsAtZero;
            using (frmConfiguration configuration = new frmConfiguration())
            {
                if (configuration.ShowDialog(this) != DialogResult.OK || Config.GPIIOAddressBeginsAtZero == beganAtZero)
                {
                    return;
                }
            }
            AdjustGPIControlExpressionInputListOffsetInTable(Tables.gpiCfgControlExprList, Config.GPIIOAddressBeginsAtZero ? -1 : 1);
            if (currentGridView != null)
            {
                currentGridView.Refresh();
            }
        }

        #endregion

        #region View menu

        /// <summary>
        /// The controls that navigation moves between, top to bottom: on the left the area tabs and
        /// the shown tree, on the right the panels above the table and the shown grid or map.
        /// </summary>
        private Control[] GetNavigationColumn(bool right)
        {
            if (right)
            {
                Control table = resourceTableTab.TabPages.Contains(tallyMapGridTab) ? ((Control)tallyMapLayoutEditorControlStrip.TallyMapControl ?? tallyMapWall) : currentGridView;
                return new Control[] { titlePanel, tableControlPanel, table };
            }
            return new Control[] { areaSelectionTab, GetCurrentTree() };
        }

        // The lowest control of the column that holds the focus, or -1
        private static int GetFocusIndex(Control[] column)
        {
            for (int i = column.Length - 1; i >= 0; i--)
            {
                if (column[i] != null && column[i].ContainsFocus)
                {
                    return i;
                }
            }
            return -1;
        }

        // A panel gives the focus to its first control that takes it
        private static bool FocusControl(Control control)
        {
            if (control == null || !control.Visible)
            {
                return false;
            }
            if (control is Panel)
            {
                return control.SelectNextControl(null, true, true, true, false);
            }
            return control.Focus();
        }

        private void navigateToLeftControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FocusControl(GetCurrentTree());
        }

        private void navigateToRightControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control[] column = GetNavigationColumn(true);
            FocusControl(column[column.Length - 1]);
        }

        private void navigateToUpperControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveFocusVertically(-1);
        }

        private void navigateToLowerControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MoveFocusVertically(1);
        }

        // Moves the focus to the next control up (-1) or down (1) in its column that takes it
        private void MoveFocusVertically(int step)
        {
            Control[] column = GetNavigationColumn(true);
            int i = GetFocusIndex(column);
            if (i < 0)
            {
                column = GetNavigationColumn(false);
                i = GetFocusIndex(column);
            }
            if (i < 0)
            {
                return;
            }
            for (i += step; i >= 0 && i < column.Length; i += step)
            {
                if (FocusControl(column[i]))
                {
                    return;
                }
            }
        }

        #endregion

        #region Help menu

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, TITLE + "\n\nBuild " + Build.BUILD_NUMBER + ", " + Build.BUILD_DATE, "About " + TITLE,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
