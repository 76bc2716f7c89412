/*
 * Maps custom interface node names to DataGridView columns in the application's grid views, so
 * callers can find a column, or its index, by node name. The constructor fetches the grid views
 * from frmMain once and builds a fixed table of node name, grid view and column entries. GetColumn
 * scans that table, and GetColumnIndex builds on GetColumn. Columns are resolved only during
 * construction, so the grid views and their named columns must already exist when an instance is
 * created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyreDex
{
    public class DynamicGridViewColumnNames
    {
        /// <summary>
        /// One table entry linking a node name to a column and to the grid view that owns it.
        /// Entries are boxed when they are stored in the object array.
        /// </summary>
        public struct GridViewColumnStruct
        {
            public DynamicTableGridView _gridView;
            public String _customInterfaceNodeName;
            public DataGridViewColumn _column;

            public GridViewColumnStruct(DynamicTableGridView gridview, String interfaceNodeName, DataGridViewColumn col)
            {
                _gridView = gridview;
                _customInterfaceNodeName = interfaceNodeName;
                _column = col;
            }
        };
        
        /// <summary>
        /// Lookup table filled once by the constructor. Each element is a boxed
        /// GridViewColumnStruct, so readers must unbox it with a cast.
        /// </summary>
        object[] gridViewColumnTable;

        public DynamicGridViewColumnNames()
        {
            // Grid views are fetched once here. If a grid used below came back null, reading its
            // Columns would throw a NullReferenceException during construction.
            DynamicTableGridView tsisystemTableGridView = frmMain.GetGridView(GridType.TSI_SYSTEMS);
            DynamicTableGridView gpiInputCfgTableGridView = frmMain.GetGridView(GridType.GPI_INPUT_CFG);
            DynamicTableGridView gpiOutputCfgTableGridView = frmMain.GetGridView(GridType.GPI_OUTPUT_CFG);
            DynamicTableGridView gpiOutputCfgControlCfgTableGridView = frmMain.GetGridView(GridType.GPI_OUTPUT_CONTROL_EXPRESSIONS);
            DynamicTableGridView parallelDeviceInterfaceTableGridView = frmMain.GetGridView(GridType.PARALLEL_DEVICE_INTERFACE);
            DynamicTableGridView layoutNamesTableGridView = frmMain.GetGridView(GridType.LAYOUT_NAMES);
            DynamicTableGridView customControlStyleTableGridView = frmMain.GetGridView(GridType.CUSTOM_CONTROL_STYLE);
            DynamicTableGridView customControlStyleListGridView = frmMain.GetGridView(GridType.CUSTOM_CONTROL_STYLE_LIST);

            // Columns are looked up by their design-time name in each grid's Columns collection.
            // Entry order matters only for duplicate node names, since GetColumn returns the first
            // match.
            gridViewColumnTable = new object[] {
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColActive",tsisystemTableGridView.Columns["ActiveTSIColumn"]),
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColBackup",tsisystemTableGridView.Columns["BackupTSIColumn"]),
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColName",tsisystemTableGridView.Columns["TSINameColumn"]),
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColInterfaceNum",tsisystemTableGridView.Columns["TSIInterfaceColumn"]),
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColIPAddress",tsisystemTableGridView.Columns["TSIAddressColumn"]),
                new GridViewColumnStruct(tsisystemTableGridView,"TSISystemColNetworkName",tsisystemTableGridView.Columns["TSINetworksColumn"]),


                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColName",parallelDeviceInterfaceTableGridView.Columns["ParallelDeviceNameColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColPort",parallelDeviceInterfaceTableGridView.Columns["ParallelDevicePortColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColType",parallelDeviceInterfaceTableGridView.Columns["ParallelDevicePELVANIXTypeColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColIPAddress",parallelDeviceInterfaceTableGridView.Columns["ParallelDeviceIPAddressColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColSerial",parallelDeviceInterfaceTableGridView.Columns["ParallelDeviceRCPSerialColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColSize",parallelDeviceInterfaceTableGridView.Columns["ParallelDeviceSizeColumn"]),
                new GridViewColumnStruct(parallelDeviceInterfaceTableGridView,"ParallelColAddress",parallelDeviceInterfaceTableGridView.Columns["ParallelDeviceAddressColumn"]),

                new GridViewColumnStruct(layoutNamesTableGridView,"MonitorWallColName",layoutNamesTableGridView.Columns["MonitorWallNameColumn"]),
                new GridViewColumnStruct(layoutNamesTableGridView,"MonitorWallColStatus",layoutNamesTableGridView.Columns["MonitorWallViewButtonColumn"]),

            };
        }
        
        /// <summary>
        /// Linear search comparing node names with case-sensitive ordinal equality. It returns the
        /// first matching column, or null when no entry matches; a null name never matches because
        /// every stored name is a literal.
        /// </summary>
        public DataGridViewColumn GetColumn(String customInterfaceNodeName)
        {
            for (int i = 0; i < gridViewColumnTable.Length; i++)
            {
                // Unboxing cast. It would throw if an object other than a GridViewColumnStruct
                // were ever stored in the table.
                GridViewColumnStruct cs = (GridViewColumnStruct) gridViewColumnTable[i];
                if (cs._customInterfaceNodeName == customInterfaceNodeName)
                    return cs._column;
            }
            return null;
        }

        /// <summary>
        /// Reads Index at call time, so the result reflects the column's current position in its
        /// grid's collection. For example, "ParallelColSize" yields that column's index, while an
        /// unknown name such as "Foo" yields -1.
        /// </summary>
        public int GetColumnIndex(String customInterfaceNodeName)
        {
            DataGridViewColumn col = GetColumn(customInterfaceNodeName);
            if (col != null)
                return col.Index;
            else
                return -1;
        }

        public List<DataGridViewColumn> GetColumns(DynamicTableGridView dgv)
        {
            return new List<DataGridViewColumn>();
        }

    }
}
