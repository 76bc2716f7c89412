using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyreDex
{
    // Holds a configurable column template
    internal class InterfaceTemplate
    {
        /// <summary>
        /// Column hiding settings for a dynamic table grid, together with its mapped column.
        /// </summary>
        DynamicTableGridView parentGridView;
        List<int[]> hiddenColumnsPerPage = new List<int[]>();
        MappedColumn _mappedColumn = new MappedColumn();
        // The page shown, and the columns' visibility as the designer set it, which pages hide from
        int currentPage = 0;
        bool[] designerVisible;

        public InterfaceTemplate(DynamicTableGridView gridView)
        {
            this.parentGridView = gridView;
        }

        public MappedColumn GetMappedColumn()
        {
            return _mappedColumn;
        }

        /// <summary>
        /// Sets the pages, each the indexes of the columns it hides, and shows the first. With no
        /// pages every column shows as the designer set it.
        /// </summary>
        public void SetHiddenColumnPages(List<int[]> pages)
        {
            hiddenColumnsPerPage = pages;
            ShowPage(0);
        }

        /// <summary>
        /// Shows the next page of columns, after the last the first.
        /// </summary>
        public void ShowNextPage()
        {
            if (hiddenColumnsPerPage.Count > 0)
            {
                ShowPage((currentPage + 1) % hiddenColumnsPerPage.Count);
            }
        }

        private void ShowPage(int page)
        {
            DataGridViewColumnCollection columns = parentGridView.Columns;
            if (designerVisible == null)
            {
                designerVisible = new bool[columns.Count];
                for (int i = 0; i < columns.Count; i++)
                {
                    designerVisible[i] = columns[i].Visible;
                }
            }
            currentPage = page;
            int[] hidden = page < hiddenColumnsPerPage.Count ? hiddenColumnsPerPage[page] : new int[0];
            for (int i = 0; i < columns.Count && i < designerVisible.Length; i++)
            {
                columns[i].Visible = designerVisible[i] && Array.IndexOf(hidden, i) < 0;
            }
        }
    }
}
