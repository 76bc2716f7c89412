/*
 * Writes the in-memory tables to an indented XML session file. SaveSession writes the SESSION_HDR
 * root, a version element of "1.0" and a session element, then calls one writer per section in a
 * fixed order: TSI systems, interface devices, custom control styles, GPI inputs, GPI outputs,
 * control expressions, tally maps and tally map layouts. LoadSession reads the sections back in
 * that same order with a forward-only reader, so reordering or renaming a section here breaks
 * loading. GPI addresses and GPI-input expressions are written zero-based. Any exception is logged
 * and makes SaveSession return false.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace SyreDex
{
    public partial class Session
    {
        // Output

        public bool SaveSession(string sessionFile)
        {
            XmlTextWriter writer = null;

            try
            {
                // The using block closes the file even if a section throws. The exception then
                // reaches the catch below and the method returns false.
                using (writer = new XmlTextWriter(sessionFile, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement(SESSION_HDR);
                    // LoadSession accepts only the version string "1.0" and throws on any other,
                    // so changing it needs a matching change in the loader.
                    WriteXMLElementSet(writer, "version", "1.0");
                    writer.WriteStartElement("session");
                    // Sections are written as siblings in the order LoadSession expects. Interface
                    // devices must come before the GPI sections, because the loader resolves each
                    // unit's device_name against devices already loaded. Tally maps must come
                    // before their layouts, because layouts look maps up by name.
                    SaveSessionTSI(writer);
                    SaveSessionInterfaceDevices(writer);
                    SaveSessionCustomMonitoringStyle(writer);
                    SaveSessionGPIInputCfg(writer);
                    SaveSessionGPIOutputCfg(writer);
                    SaveSessionGPIOutputControlExpressionCfg(writer);
                    SaveSessionTallyMaps(writer);
                    SaveSessionTallyMapLayouts(writer);
                    writer.WriteEndElement(); // </session>
                    writer.WriteEndElement(); // </SyreDex>
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Writes &lt;elementName&gt;elementValue&lt;/elementName&gt;. WriteString escapes markup
        /// characters such as &lt; and &amp;, so values come back unchanged through ReadString on
        /// load.
        /// </summary>
        private void WriteXMLElementSet(XmlTextWriter writer, string elementName, string elementValue)
        {
            writer.WriteStartElement(elementName);
            writer.WriteString(elementValue);
            writer.WriteEndElement();
        }

        private void SaveSessionMetadata(XmlTextWriter writer)
        {
            // Currently no metadata to write; left in here as placeholder for future extension
        }

        private void SaveSessionInterfaceDevices(XmlTextWriter writer)
        {

            // The wrapper element is written even when the list is empty, because
            // LoadSessionInterfaceDevices throws when it is missing.
            writer.WriteStartElement("interface_device");
            SaveSessionInterfaceDevice(writer, Tables.interfaceDevice4212List);
            writer.WriteEndElement();
        }

        private void SaveSessionInterfaceDevice(XmlTextWriter writer, BindingList<Parallel4212Device> deviceList)
        {

            foreach (Parallel4212Device device in deviceList)
            {
                writer.WriteStartElement("interface_device_entry");

                writer.WriteStartElement("active");
                // WriteValue writes the bool in XML schema form, "true" or "false", which
                // ReadContentAsBoolean parses on load.
                writer.WriteValue(device.Active);
                writer.WriteEndElement();

                WriteXMLElementSet(writer, "name", device.Name);
                WriteXMLElementSet(writer, "ip_address", device.ParallelIPAddress);
                writer.WriteEndElement();
            }
        }

        private void SaveSessionTSI(XmlTextWriter writer)
        {

            // Written even with no systems, because the loader requires tsi_systems as the first
            // section inside session.
            writer.WriteStartElement("tsi_systems");

            foreach (TSISystem s in TSISystemList.tsiSystemList)
            {
                writer.WriteStartElement("system");
                WriteXMLElementSet(writer, "name", s.Name);
                WriteXMLElementSet(writer, "ip_address", s.IPAddress);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private void SaveSessionTallyMaps(XmlTextWriter writer)
        {
            frmMain.GetGridView(GridType.LAYOUT_NAMES);
            writer.WriteStartElement("tally_maps");
            foreach (TallyMap e in Tables.tallyMapList)
            {
                // Read-only maps and maps without a name are left out. The layouts section uses
                // the same test, so both sections list the same maps in the same order.
                if (!e.ReadOnly && !String.IsNullOrEmpty(e.Name))
                {
                    writer.WriteStartElement("tally_map_entry");
                    WriteXMLElementSet(writer, "name", e.Name);
                    // Omitted when empty. The loader then leaves DefaultOutputControlStyle unset
                    // on the new map.
                    if (!String.IsNullOrEmpty(e.DefaultOutputControlStyle))
                    {
                        WriteXMLElementSet(writer, "default_output_control_style", e.DefaultOutputControlStyle);
                    }
                    writer.WriteStartElement("tally_map_profile_collapsed");
                    writer.WriteValue(e.ProfilePanelCollapsed);
                    writer.WriteEndElement();
                    WriteXMLElementSet(writer, "input_axis_font_name", e.InputAxisFontName);
                    WriteXMLElementSet(writer, "output_axis_font_name", e.OutputAxisFontName);
                    // Font sizes are written with ToString and read back with ReadContentAsInt,
                    // which accepts only an integer.
                    WriteXMLElementSet(writer, "input_axis_font_size", e.InputAxisFontSize.ToString());
                    WriteXMLElementSet(writer, "output_axis_font_size", e.OutputAxisFontSize.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Layout data has its own section so that tally_maps can be loaded first. Each layout
        /// entry repeats the map name, and ReadTallyMapLayoutEntry finds the map by that name.
        /// </summary>
        private void SaveSessionTallyMapLayouts(XmlTextWriter writer)
        {
            // Process Tally Map Layout
            writer.WriteStartElement("tally_map_layouts");

            foreach (TallyMap e in Tables.tallyMapList)
            {
                if (!e.ReadOnly && !String.IsNullOrEmpty(e.Name))
                {
                    writer.WriteStartElement("tally_map_entry");
                    WriteXMLElementSet(writer, "name", e.Name);
                    // A map with no control gets an entry holding only its name. On load, such an
                    // entry creates no control.
                    if (e.GetTallyMapControl() != null)
                    {
                        TallyMapControl tc = e.GetTallyMapControl();
                        TallyMapAxisOverlay o = tc.GetOutputAxisOverlay();
                        TallyMapAxisOverlay i = tc.GetInputAxisOverlay();
                        TallyMapGridOverlay g = tc.GetGridOverlay();
                        // Stored as the enum member name. On load, a name that is not a defined
                        // member leaves the orientation at VERTICAL.
                        WriteXMLElementSet(writer, "input_axis_orientation", i.AxisOrientation.ToString());

                        // bool.ToString gives "True" or "False". The lowercase form is needed
                        // because ReadContentAsBoolean accepts only "true", "false", "1" and "0".
                        WriteXMLElementSet(writer, "freeze_axis", tc.FreezeAxisFlag.ToString().ToLower());

                        // Items are written in axis order, which is the order the loader adds them
                        // back. That keeps the grid indices in the crosspoints elements below
                        // pointing at the same items.
                        foreach (Object item in o.GetItems())
                        {
                            writer.WriteStartElement("output_device");
                            writer.WriteStartAttribute("name");
                            string name = "";
                            // A GPI output is named "unit::output"; for example, unit Rack1 and
                            // output Out3 give "Rack1::Out3". The loader looks this name up with
                            // Tables.GetGPIOutput. Any other item is written with its
                            // DisplayedName and type Generic, which the loader reads but does not
                            // add to the axis.
                            if (item is GPIOutputCfg)
                                name = ((GPIOutputCfg)item).GPIOutputUnit.Name + "::" + ((GPIOutputCfg)item).Name;
                            else
                                name += ((ITableEntry)item).DisplayedName;
                            writer.WriteString(name);
                            writer.WriteEndAttribute();
                            writer.WriteStartAttribute("type");
                            if (item is GPIOutputCfg)
                            {
                                writer.WriteString("GPIOutputConfiguration");
                            }
                            else
                            {
                                writer.WriteString("Generic");
                            }
                            writer.WriteEndAttribute();
                            writer.WriteStartAttribute("locked");
                            // bool.ToString gives "True" or "False". The loader parses it with
                            // bool.Parse, which ignores case.
                            writer.WriteString(o.GetAxisItemProperty(item).IsLocked().ToString());
                            writer.WriteEndAttribute();
                            writer.WriteEndElement();
                        }
                        // Same format as the output axis. GPI inputs are named "unit::input" and
                        // looked up with Tables.GetGPIInput on load.
                        foreach (Object item in i.GetItems())
                        {
                            writer.WriteStartElement("input_device");
                            writer.WriteStartAttribute("name");
                            string name = "";
                            if (item is GPIInputCfg)
                                name = ((GPIInputCfg)item).GPIInputUnit.Name + "::" + ((GPIInputCfg)item).Name;
                            else
                                name += ((ITableEntry)item).DisplayedName;
                            writer.WriteString(name);
                            writer.WriteEndAttribute();
                            writer.WriteStartAttribute("type");
                            if (item is GPIInputCfg)
                            {
                                writer.WriteString("GPIInputConfiguration");
                            }
                            else
                            {
                                writer.WriteString("Generic");
                            }
                            writer.WriteEndAttribute();
                            writer.WriteStartAttribute("locked");
                            writer.WriteString(i.GetAxisItemProperty(item).IsLocked().ToString());
                            writer.WriteEndAttribute();
                            writer.WriteEndElement();
                        }
                        // Writes one crosspoints element for each grid row with at least one
                        // selection: y is the row index and x lists the selected column indices,
                        // joined by commas. For example, row 2 with columns 0 and 3 selected gives
                        // y="2" x="0,3". Rows with nothing selected are not written. On load, the
                        // two indices swap roles when the saved orientation is HORIZONTAL.
                        for (int row = 0; row < g.GetRowItems().Count; row++)
                        {
                            string crossPoints = "";
                            for (int col = 0; col < g.GetColumnItems().Count; col++)
                            {
                                if (g.CrosspointSelected(row, col))
                                {
                                    // A comma goes before every index except the first, so the
                                    // list never starts or ends with a comma.
                                    if (!String.IsNullOrEmpty(crossPoints)) crossPoints += ",";
                                    crossPoints += col.ToString();
                                }
                            }
                            if (crossPoints.Length > 0)
                            {
                                writer.WriteStartElement("crosspoints");
                                writer.WriteStartAttribute("y");
                                writer.WriteString(row.ToString());
                                writer.WriteEndAttribute();
                                writer.WriteStartAttribute("x");
                                writer.WriteString(crossPoints);
                                writer.WriteEndAttribute();
                                writer.WriteEndElement();
                            }
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each GPI input unit is written with its device_name, followed by one input_entry per
        /// input, which is the layout LoadSessionGPIInputCfg reads.
        /// </summary>
        private void SaveSessionGPIInputCfg(XmlTextWriter writer)
        {
            // Process GPI Input configuration
            writer.WriteStartElement("gpi_input_cfg");

            foreach (GPIInputUnitCfg tiCfg in Tables.gpiInputList)
            {
                writer.WriteStartElement("input_unit_cfg");
                WriteXMLElementSet(writer, "device_name", tiCfg.Name);
                foreach (GPIInputCfg gpiInput in tiCfg.GPIInput)
                {

                    writer.WriteStartElement("input_entry");
                    WriteXMLElementSet(writer, "input_name", gpiInput.Name);
                    // The zero-based form is stored, and the loader assigns it back to
                    // ZeroBasedAddress.
                    WriteXMLElementSet(writer, "address", gpiInput.ZeroBasedAddress);
                    // The three state indexes are written as integers and read back with
                    // ReadContentAsInt, which throws on anything else.
                    WriteXMLElementSet(writer, "normal_state_idx", gpiInput.DefaultStateIdx.ToString());
                    WriteXMLElementSet(writer, "start_event_state_idx", gpiInput.StartEventStateIdx.ToString());
                    WriteXMLElementSet(writer, "end_event_state_idx", gpiInput.EndEventStateIdx.ToString());
                    WriteXMLElementSet(writer, "on_transition_count", gpiInput.OnTransitionCount);
                    WriteXMLElementSet(writer, "off_transition_count", gpiInput.OffTransitionCount);
                    WriteXMLElementSet(writer, "event_timeout", gpiInput.EventTimeOut);
                    WriteXMLElementSet(writer, "debounce_time", gpiInput.DebounceTime);
                    // The element is named retrigger_mode but holds RetriggerIdx; the loader maps
                    // it back the same way.
                    WriteXMLElementSet(writer, "retrigger_mode", gpiInput.RetriggerIdx.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void SaveSessionCustomMonitoringStyle(XmlTextWriter writer)
        {
            // Process GPI Custom Output Control style
            writer.WriteStartElement("custom_control_styles");

            // Each style becomes a control_style element, which ReadGPICustomStyleEntry reads back
            // in one call.
            foreach (GPICfgControlStyle custStyle in Tables.gpiMonitoringStyleList)
            {
                writer.WriteStartElement("control_style");
                WriteXMLElementSet(writer, "style_name", custStyle.Name);
                WriteXMLElementSet(writer, "style_desc", custStyle.Discription);
                // The loader reads style_index and discards it.
                WriteXMLElementSet(writer, "style_index", custStyle.StyleIndex.ToString());
                WriteXMLElementSet(writer, "input_column_count", custStyle.TruthTblColCount.ToString());
                writer.WriteStartElement("result_bitmap");
                // Each byte of ResultBitmap becomes an attribute numbered from zero, so a
                // three-byte bitmap gives byte0, byte1 and byte2. The loader reads them back by
                // name in the same order, using the attribute count as the length.
                for (int i = 0; i < custStyle.ResultBitmap.Length; i++)
                {
                    writer.WriteStartAttribute("byte" + i.ToString());
                    writer.WriteString(custStyle.ResultBitmap[i].ToString());
                    writer.WriteEndAttribute();
                }
                writer.WriteEndElement();
                // Written the same way as result_bitmap.
                writer.WriteStartElement("dontcare_bitmap");
                for (int i = 0; i < custStyle.DontcareBitmap.Length; i++)
                {
                    writer.WriteStartAttribute("byte" + i.ToString());
                    writer.WriteString(custStyle.DontcareBitmap[i].ToString());
                    writer.WriteEndAttribute();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("input_column_names");
                // 1 based indexing
                for (int i = 1; i <= custStyle.InputColNameList.Count; i++)
                {
                    writer.WriteStartAttribute("input" + i.ToString());
                    writer.WriteString(custStyle.InputColNameList[i]);
                    writer.WriteEndAttribute();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("comments");
                foreach (KeyValuePair<int, String> kvp in custStyle.CommentList)
                {
                    writer.WriteStartElement("comment_entry");
                    WriteXMLElementSet(writer, "row_index", kvp.Key.ToString());
                    writer.WriteStartElement("value");
                    // CDATA keeps the comment text exactly as written, without escaping. A comment
                    // containing "]]>" cannot go in a CDATA section: the writer throws, and the
                    // save ends with false.
                    writer.WriteCData(kvp.Value);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each GPI output unit is written with its device_name and one output_entry per output,
        /// which LoadSessionGPIOutputCfg reads back.
        /// </summary>
        private void SaveSessionGPIOutputCfg(XmlTextWriter writer)
        {
            // Process GPI output configuration
            writer.WriteStartElement("gpi_output_cfg");

            foreach (GPIOutputUnitCfg tiCfg in Tables.gpiOutList)
            {
                writer.WriteStartElement("output_unit_cfg");
                WriteXMLElementSet(writer, "device_name", tiCfg.Name);
                foreach (GPIOutputCfg gpiOutput in tiCfg.GPIOutput)
                {
                    writer.WriteStartElement("output_entry");
                    WriteXMLElementSet(writer, "output_name", gpiOutput.Name);
                    WriteXMLElementSet(writer, "address", gpiOutput.ZeroBasedAddress);
                    WriteXMLElementSet(writer, "default_state_idx", gpiOutput.DefaultStateIdx.ToString());
                    // The saved source device is the current one, except that "Tally Map" is
                    // replaced by OriginalControlSourceDevice. An empty source device is saved as
                    // an empty element.
                    string ControlSourceDevice = string.Empty;
                    if(!string.IsNullOrEmpty(gpiOutput.ControlSourceDevice))
                    {
                        if(gpiOutput.ControlSourceDevice == "Tally Map")
                        {
                            ControlSourceDevice = gpiOutput.OriginalControlSourceDevice;
                        }
                        else
                        {
                            ControlSourceDevice = gpiOutput.ControlSourceDevice;
                        }
                    }
                    WriteXMLElementSet(writer, "source_device", ControlSourceDevice);
                    // The item format depends on the device actually written. An empty device
                    // gives an empty item. Any device other than Local, All or one starting with
                    // "(PELVANIX)" stores OriginalControlSourceItem.
                    string ControlSourceItem = string.Empty;
                    if (!string.IsNullOrEmpty(ControlSourceDevice))
                    {
                        if (ControlSourceDevice == "Local" || ControlSourceDevice == "All" ||
                            ControlSourceDevice.StartsWith("(PELVANIX)"))
                        {   // If the value is Local, All or From another PELVANIX, the addresses must be stored as-is, that is, zero-based.
                            ControlSourceItem = gpiOutput.ZeroBasedOriginalControlSourceItem;
                        }
                        else
                        {
                            ControlSourceItem = gpiOutput.OriginalControlSourceItem;
                        }
                    }
                    WriteXMLElementSet(writer, "source_item", ControlSourceItem);
                    // The loader reads style_idx with ReadContentAsInt.
                    WriteXMLElementSet(writer, "style_idx", gpiOutput.ControlStyleIdx.ToString());
                    WriteXMLElementSet(writer, "period", gpiOutput.Period);
                    WriteXMLElementSet(writer, "pulse_time", gpiOutput.PulseTime);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void SaveSessionGPIOutputControlExpressionCfg(XmlTextWriter writer)
        {
            // Process GPI output control expression configuration
            writer.WriteStartElement("gpi_output_control_expression_cfg");

            // Each expression's name and operator are written as they are; only the expression
            // text can be shifted.
            foreach (GPICfgControlExpression cntlExpr in Tables.gpiCfgControlExprList)
            {
                writer.WriteStartElement("control_expression");
                WriteXMLElementSet(writer, "name", cntlExpr.Name);
                WriteXMLElementSet(writer, "operator", cntlExpr.Operator);
                // Only lists of GPI inputs are converted. When displayed addressing starts at one,
                // OffsetGPIInputStringValues shifts the input values by -1; otherwise the text is
                // written unchanged. On load, LoadSession passes an offset of 0 or 1, chosen by
                // the same setting, to AdjustGPIControlExpressionInputListOffsetInTable for the
                // expressions it reads.
                if (cntlExpr.ListType == GPICfgControlExpression.ItemListTypes.GPI_INPUTS) // List contains GPI Inputs
                {
                    // Always save as Zero based GPI addresses internally
                    string zeroBasedExpression = (Config.GPIIOAddressBeginsAtZero ? cntlExpr.Expression :
                        Utils.OffsetGPIInputStringValues(cntlExpr.Expression, -1));
                    WriteXMLElementSet(writer, "expression", zeroBasedExpression);
                }
                else
                {
                    WriteXMLElementSet(writer, "expression", cntlExpr.Expression);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

    }

}
