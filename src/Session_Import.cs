/*
 * Rebuilds the session tables from a file written by SaveSession. LoadSession opens a forward-only
 * XmlTextReader, checks the root and version "1.0", then calls one Load method per section in file
 * order. Each method expects the reader on its section's start tag and consumes everything through
 * the matching end tag; on failure it logs, stores the exception in ex and returns false. Parsed
 * objects reach the tables through the Add...OnUIThread methods. Between sections, LoadSession
 * links outputs to local inputs and re-offsets newly read expressions, and it raises FinishedLoad
 * once per call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Linq;

namespace SyreDex
{
    public partial class Session
    {

        public bool LoadSession(string sessionFile)
        {
            XmlTextReader r = null;
            string version = "";
            Exception ex = null;
            ReadStatus status;
            // Cleared first so that a failure from an earlier call is not reported with this
            // load's FinishedLoad event.
            _exception = null;

            try
            {
                FileInfo f = new FileInfo(sessionFile);
                // A missing file throws here. The catch turns that into a false return and a
                // FAILED event, like any other error.
                if (!f.Exists)
                {
                    throw new Exception("File " + sessionFile + " does not exist.  Unable to load session file");
                }
                using (r = new XmlTextReader(sessionFile))
                {
                    // With no resolver, external entities and DTDs that the file references are
                    // not fetched.
                    r.XmlResolver = null;
                    // Dropping whitespace nodes lets every section reader compare reader.Name and
                    // NodeType directly against the next element or end tag.
                    r.WhitespaceHandling = WhitespaceHandling.None;
                    // Skips the XML declaration so the reader sits on the root element.
                    r.MoveToContent();

                    // ReadStartElement throws XmlException when the current element has a
                    // different name, so files with another root are rejected here.
                    r.ReadStartElement(SESSION_HDR);
                    r.ReadStartElement("version");
                    version = r.ReadString();
                    r.ReadEndElement();

                    r.ReadStartElement("session");
                    // Only "1.0" is understood; any other version falls to the else branch and
                    // fails the load.
                    if (version == "1.0")
                    {

                        // LoadSessionMetadata reads nothing and returns true, so the reader stays
                        // on the first section. The TSI reader after it throws unless tsi_systems
                        // comes first.
                        if (!LoadSessionMetadata(r, ref ex))
                        {
                            throw ex;
                        }
                        // due to the new schema some elements will not be read.
                        // skip what we don't support
                        if (!LoadSessionTSI(r, ref ex))
                        {
                            throw ex;
                        }
                        // monitor_walls and layout are skipped only when they come straight after
                        // tsi_systems, in that order. Skip moves past the whole element and its
                        // children.
                        if (r.Name == "monitor_walls")
                        {
                            r.Skip();
                        }
                        if (r.Name == "layout")
                        {
                            r.Skip();
                        }
                        // The interface device section is required, and it must be read before the
                        // GPI sections, which look up each unit's device by name.
                        if (!LoadSessionInterfaceDevices(r, ref ex))
                        {
                            throw ex;
                        }

                        // due to possible missing elements, throw a warning but continue processing the file.
                        if (!LoadSessionCustomMonitoringStyle(r, ref ex))
                        {
                            // A failure in the custom style section is only logged. When
                            // custom_control_styles is absent, the reader has not moved, so
                            // loading continues with gpi_input_cfg.
                            Trace.WriteLine("File version error:" + ex.Message.ToString());
                        }
                        if (!LoadSessionGPIInputCfg(r, ref ex))
                        {
                            throw ex;
                        }
                        if (!LoadSessionGPIOutputCfg(r, ref ex))
                        {
                            throw ex;
                        }

                        // This part of the code caches the inferred GPI output items which are mapped
                        // to the local device.  This way, the Tally Map output control may perform faster
                        // during event.
                        foreach (GPIOutputUnitCfg cfg in Tables.gpiOutList)
                        {
                            // Linking runs only after both GPI sections are loaded, because it
                            // needs every input unit in gpiInputList and every output in its unit.
                            foreach (GPIOutputCfg o in cfg.GPIOutput)
                            {
                                if (o.ControlSourceDevice == "Local" ||
                                    o.ControlSourceDevice == "All")
                                {
                                    // Only outputs whose source device is Local or All are linked.
                                    // Their source item is split on commas with empty pieces
                                    // dropped, so "1,,3" gives "1" and "3".
                                    string[] addresses = o.ControlSourceItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (GPIInputUnitCfg inputUnitCfg in Tables.gpiInputList)
                                    {
                                        // The input unit must share the output unit's
                                        // InterfaceUnit. Each address then links the first input
                                        // of that unit whose Address equals it; an address with no
                                        // matching input links nothing.
                                        if (inputUnitCfg.InterfaceUnit == o.GPIOutputUnit.InterfaceUnit)
                                        {
                                            foreach (string addr in addresses)
                                            {
                                                foreach (GPIInputCfg input in inputUnitCfg.GPIInput)
                                                {
                                                    if (input.Address == addr)
                                                    {
                                                        o.AssignGPIInput(input);
                                                        break;
                                                    }
                                                }
                                            }
                                            // Only the first input unit on that interface is
                                            // searched.
                                            break;  // all device units should be unique.
                                        }
                                    }
                                }
                            }
                        }

                        // The count is taken before the section is read, so
                        // Skip(loadedExpressionCount) selects only the expressions this file adds.
                        // For example, with 4 already in the table and 3 in the file, the
                        // adjustment sees just the last 3. The offset passed is 0 when displayed
                        // addressing starts at zero and 1 otherwise.
                        int loadedExpressionCount = Tables.gpiCfgControlExprList.Count;
                        if (!LoadSessionGPIOutputControlExpressionCfg(r, ref ex))
                        {
                            throw ex;
                        }

                        // As of this time, GPI Inputs inside an expression is still numerically addressable,
                        // as opposed to by its address.  To maintain consistency between the address of the 
                        // GPI Listed inside the expression versus those connected to Tally Map axis,
                        // re-stitch the addresses of the expressions this file added by offsetting them
                        frmMain.mainFormControl.AdjustGPIControlExpressionInputListOffsetInTable(
                            new System.ComponentModel.BindingList<GPICfgControlExpression>(Tables.gpiCfgControlExprList.Skip(loadedExpressionCount).ToList()),
                            Config.GPIIOAddressBeginsAtZero ? 0 : 1);

                        // Tally maps are created before the layouts, because
                        // ReadTallyMapLayoutEntry finds each map by name in Tables.
                        if (!LoadSessionTallyMaps(r, ref ex))
                        {
                            throw ex;
                        }
    
                        // Like tally_maps, this section is optional: its reader returns true
                        // without reading when the section is absent.
                        if (!LoadSessionTallyMapLayouts(r, ref ex))
                        {
                            throw ex;
                        }

                    }
                    else
                    {
                        throw new Exception("Unrecognized version " + version + " for session file " + sessionFile);
                    }
                    // By now every section reader must have left the reader on </session>;
                    // otherwise ReadEndElement throws and the load fails.
                    r.ReadEndElement(); // </session>
                    r.ReadEndElement(); // </SyreDex>
                }
                // Static flag, read in finally below to set the status.
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                Trace.WriteException(e);
                // Kept so that FinishedLoad handlers receive the cause.
                _exception = e;
            }
            finally
            {
                // finally runs on both paths, so FinishedLoad fires exactly once, after the tables
                // were filled or the error was recorded. The return value comes from the same
                // status.
                status = (result) ? ReadStatus.FINISHED : ReadStatus.FAILED;
                SessionEventArgs args = new SessionEventArgs(sessionFile, status, _exception);
                OnFinishedLoad(args);
            }
            return (status == ReadStatus.FINISHED);

        }

        /// <summary>
        /// Returns true without reading or moving the reader, so callers continue at the element
        /// after &lt;session&gt;.
        /// </summary>
        public static bool LoadSessionMetadata(XmlTextReader reader, ref Exception ex)
        {
            return true;
        }

        /// <summary>
        /// Reads the required interface_device section into Parallel4212Device objects. Each
        /// interface_device_entry resets the fields, and name, ip_address and active fill them. At
        /// the entry's end tag the device is built and added with AddPELVANIXDeviceOnUIThread.
        /// Returns true at &lt;/interface_device&gt;. A missing section, a field outside an entry
        /// or an unknown element throws, and the exception is returned through ex.
        /// </summary>
        private bool LoadSessionInterfaceDevices(XmlTextReader reader, ref Exception ex)
        {
            string elementToRead = "interface_device";
            string name = null;
            string ipAddress = null;
            bool active = false;
            // Field values are cleared as each entry starts, so a field an entry omits is not
            // taken from the entry before it.
            bool entry_started = false;

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string elementName = reader.Name;
                                // IsEmptyElement must be read before ReadStartElement moves past
                                // the tag. An empty child such as <name/> is consumed and leaves
                                // that field at its reset value.
                                bool isEmptyElement = reader.IsEmptyElement;
                                reader.ReadStartElement(elementName);
                                if (!isEmptyElement)
                                {
                                    if (elementName == elementToRead + "_entry")
                                    {
                                        entry_started = true;
                                        name = ipAddress = null;
                                        active = false;
                                    }
                                    else
                                    {
                                        // A field element that comes before any entry start
                                        // throws, instead of being attached to nothing.
                                        if (!entry_started) throw new Exception("<" + elementToRead + "_entry> element is missing");
                                        switch (elementName)
                                        {
                                            case "active":
                                                // ReadContentAsBoolean accepts true, false, 1 or 0
                                                // and throws on anything else.
                                                active = reader.ReadContentAsBoolean();
                                                reader.ReadEndElement();
                                                break;
                                            case "name":
                                                name = reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            case "ip_address":
                                                ipAddress = reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            default:
                                                throw new Exception("Unrecognized element <" + elementName + "> while reading XML file");
                                        }
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == elementToRead + "_entry")
                                {
                                    // An empty <interface_device_entry/> never sets entry_started
                                    // and has no end tag, so it adds no device. Each started entry
                                    // is added once, then entry_started is cleared.
                                    if (entry_started)
                                    {
                                        // Fields missing from the entry come through as a null
                                        // name, a null address and inactive.
                                        Parallel4212Device pelvanix = new Parallel4212Device();
                                        pelvanix.Active = active;
                                        pelvanix.Name = name;
                                        pelvanix.ParallelIPAddress = ipAddress;
                                        AddPELVANIXDeviceOnUIThread(pelvanix);
                                        entry_started = false;
                                    }
                                }
                                else if (reader.Name == elementToRead)
                                {
                                    // we've reached the end of the section.  Bail out and get out of this function.
                                    reader.ReadEndElement();
                                    return true;
                                }
                                // Consumes </interface_device_entry> after it is handled, and any
                                // other end tag that reaches this branch.
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <interface_device/> holds no devices; Read just steps past it.
                        reader.Read();
                    }
                }
                else
                {
                    // The section is required, so its absence fails the load.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                // The error is logged and handed back through ex; LoadSession rethrows it.
                Trace.WriteException(e);

                ex = e;
                return false;
            }
        }

        /// <summary>
        /// Reads the required tsi_systems section. It is more tolerant than the interface reader:
        /// content outside a system and unknown elements are skipped with a trace message, and
        /// active, interface_id and network_name are read and discarded. A TSISystem starts at each
        /// system element and is added at its end tag. A name or ip_address that never appears
        /// keeps whatever the TSISystem constructor set. Returns true at &lt;/tsi_systems&gt;.
        /// </summary>
        private bool LoadSessionTSI(XmlTextReader reader, ref Exception ex)
        {
            TSISystem tsiSystem = null;
            string elementToRead = "tsi_systems";

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                reader.ReadStartElement(name);
                                if (!isEmptyElement)
                                {
                                    // Each system start tag begins a fresh TSISystem.
                                    if (name == "system")
                                    {
                                        tsiSystem = new TSISystem();
                                    }
                                    else if (tsiSystem == null)
                                    {
                                        // Content of an element met before any system is skipped
                                        // rather than treated as an error.
                                        reader.Skip();
                                    }
                                    else
                                    {
                                        switch (name)
                                        {
                                            case "active":
                                                // The active value is parsed, so it must still be a
                                                // valid boolean, but it is not stored.
                                                reader.ReadContentAsBoolean();
                                                reader.ReadEndElement();
                                                break;
                                            case "name":
                                                tsiSystem.Name = reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            case "ip_address":
                                                tsiSystem.IPAddress = reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            // old schema
                                            case "interface_id":
                                                // Read only so the reader reaches the end tag; the
                                                // value is dropped.
                                                reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            // old schema
                                            case "network_name":
                                                reader.ReadString();
                                                reader.ReadEndElement();
                                                break;
                                            default:
                                                // Unknown children are logged with this method's
                                                // name and skipped, so extra elements do not fail
                                                // the load.
                                                Trace.Write(new StackFrame(0, true).GetMethod().Name + ": Unrecognized element <" + name + ">.  Skipping...");
                                                reader.Skip();
                                                break;
                                        }
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == "system")
                                {
                                    // A system is added only if one was started. It is then
                                    // cleared, so content before the next system start is skipped.
                                    if (tsiSystem != null)
                                        AddTSISystemOnUIThread(tsiSystem);
                                    tsiSystem = null;
                                }
                                else if (reader.Name == elementToRead)
                                {
                                    // we've reached the end of the section.  Bail out and get out of this function.
                                    reader.ReadEndElement();
                                    return true;
                                }
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <tsi_systems/> holds no systems; Read just steps past it.
                        reader.Read();
                    }
                }
                else
                {
                    // The section is required, so its absence fails the load.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
                return false;
            }
        }

        /// <summary>
        /// Reads the optional tally_maps section into new TallyMap objects. A map is created at
        /// each name element and added with AddTallyMapOnUIThread at &lt;/tally_map_entry&gt;. When
        /// the section is absent, the method returns true without moving the reader. The layouts
        /// section read later attaches controls and axis items to the maps created here.
        /// </summary>
        private bool LoadSessionTallyMaps(XmlTextReader reader, ref Exception ex)
        {
            TallyMap tallyMap = null;
            string elementToRead = "tally_maps";
            // SaveSessionTallyMaps makes the same call before writing. Here it runs before the
            // section check, so it also happens for files without tally maps.
            frmMain.GetGridView(GridType.LAYOUT_NAMES);

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                reader.ReadStartElement(name);
                                if (!isEmptyElement)
                                {
                                    switch (name)
                                    {
                                        // The entry and inputs start tags are only entered; the
                                        // cases below handle the fields inside them.
                                        case "tally_map_entry":
                                            break;
                                        case "inputs":
                                            break;
                                        case "name":
                                            // The map is created when its name is read. A second
                                            // name inside one entry replaces the map started by
                                            // the first, which is then never added.
                                            tallyMap = new TallyMap();
                                            tallyMap.Name = reader.ReadString();
                                            reader.ReadEndElement();
                                            break;
                                        case "default_output_control_style":
                                            if (tallyMap != null)
                                                tallyMap.DefaultOutputControlStyle = reader.ReadString();
                                            reader.ReadEndElement();
                                            break;
                                        case "tally_map_profile_collapsed":
                                            if (tallyMap != null)
                                                tallyMap.ProfilePanelCollapsed = reader.ReadContentAsBoolean();
                                            reader.ReadEndElement();
                                            break;
                                        case "input_axis_font_name":
                                            if (tallyMap != null)
                                                tallyMap.InputAxisFontName = reader.ReadString();
                                            reader.ReadEndElement();
                                            break;
                                        case "output_axis_font_name":
                                            if (tallyMap != null)
                                                tallyMap.OutputAxisFontName = reader.ReadString();
                                            reader.ReadEndElement();
                                            break;
                                        case "input_axis_font_size":
                                            if (tallyMap != null)
                                                tallyMap.InputAxisFontSize = reader.ReadContentAsInt();
                                            reader.ReadEndElement();
                                            break;
                                        case "output_axis_font_size":
                                            if (tallyMap != null)
                                                tallyMap.OutputAxisFontSize = reader.ReadContentAsInt();
                                            reader.ReadEndElement();
                                            break;
                                        default:
                                            Trace.Write(new StackFrame(0, true).GetMethod().Name + ": Unrecognized element <" + name + ">.  Skipping...");
                                            reader.Skip();
                                            break;
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                // The map is added at the entry's end tag and then cleared, so the
                                // next entry starts with no map.
                                if (reader.Name == "tally_map_entry")
                                {
                                    if (tallyMap != null)
                                        AddTallyMapOnUIThread(tallyMap);
                                    tallyMap = null;
                                }
                                else if (reader.Name == elementToRead)
                                {
                                    // we've reached the end of the section.  Bail out and get out of this function.
                                    reader.ReadEndElement();
                                    return true;
                                }
                                // Consumes </tally_map_entry> after it is handled, and any other
                                // end tag that reaches this branch.
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <tally_maps/> holds no maps; Read just steps past it.
                        reader.Read();
                    }
                }
                // An absent section reads nothing, and the load goes on.
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
                return false;
            }
        }

        /// <summary>
        /// Reads one tally_map_entry of the layouts section, starting on its start tag and ending
        /// just past its end tag. The name element finds an existing map with Tables.GetTallyMap
        /// and gives it a new TallyMapControl. Device elements add the named GPI items to the axes,
        /// and crosspoints elements select grid cells. At the end tag, the collected lock flags,
        /// orientation and freeze state are applied. Returns true at the end tag, even when no map
        /// matched, and false on an exception or if the file ends first.
        /// </summary>
        private bool ReadTallyMapLayoutEntry(XmlTextReader reader, bool loadFileAsReadOnly, ref Exception ex)
        {
            TallyMap tallyMap = null;
            TallyMapControl control = null;
            // The orientation stays VERTICAL unless input_axis_orientation gives a defined name.
            // The writer puts that element after name, so with files from SaveSession the control
            // is initialized vertically and flipped at the end tag.
            TallyMapAxisOverlay.Orientation layout = TallyMapAxisOverlay.Orientation.VERTICAL;
            string itemName = null;
            string itemType = null;
            bool lockAxis = false;
            // Defaults to true when the entry has no freeze_axis element.
            bool freezeAxis = true;
            // r and c hold the row and column texts of the crosspoints element being read.
            string r = "";
            string c = "";
            // Lock flags are collected per item and applied only at the end tag, after every item
            // has been added to its axis.
            Hashtable itemLockedHash = new Hashtable();
            GPIOutputCfg gpiOut = null;
            GPIInputCfg gpiIn = null;

            try
            {
                // we should have already received an element <"tally_map_entry">, so let's start reading
                // the individual elements within this element.  Once we hit the end element </"tally_map_entry">
                // return the control and any errors we got.
                while (!reader.EOF)
                {
                    // Non-empty elements hold text and are read with ReadStartElement. Device and
                    // crosspoints elements hold only attributes, are written self-closing, and go
                    // to the else branch.
                    if (!reader.IsEmptyElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "tally_map_entry":
                                    reader.ReadStartElement(reader.Name);
                                    break;
                                case "name":
                                    reader.ReadStartElement(reader.Name);
                                    // An unknown map name leaves tallyMap and control null. The
                                    // entry's items and crosspoints are then read but not applied.
                                    tallyMap = Tables.GetTallyMap(reader.ReadString());
                                    if (tallyMap != null)
                                    {
                                        control = new TallyMapControl();
                                        control.InitializeControl();
                                        tallyMap.AssociateTallyMapControl(control);
                                        // The control is initialized with the orientation read so
                                        // far, which is VERTICAL for files from SaveSession.
                                        control.Initialize(tallyMap, layout, 
                                            75, 
                                            75,
                                            control.Width,
                                            control.Height);
                                    }
                                    reader.ReadEndElement();
                                    break;
                                case "input_axis_orientation":
                                    reader.ReadStartElement(reader.Name);
                                    string readOrientation = reader.ReadString();
                                    // Enum.IsDefined with a string matches member names exactly,
                                    // so a numeric string or a name in other casing is ignored.
                                    if (Enum.IsDefined(typeof(TallyMapAxisOverlay.Orientation), readOrientation))
                                        layout = (TallyMapAxisOverlay.Orientation)Enum.Parse(typeof(TallyMapAxisOverlay.Orientation), readOrientation);
                                    reader.ReadEndElement();
                                    break;
                                case "freeze_axis":
                                    reader.ReadStartElement(reader.Name);
                                    // The writer stores this in lowercase because
                                    // ReadContentAsBoolean rejects "True".
                                    freezeAxis = reader.ReadContentAsBoolean();
                                    reader.ReadEndElement();
                                    break;
                                default:
                                    // An unknown non-empty element is skipped, with or without a
                                    // map.
                                    reader.Skip();
                                    break;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // The deferred settings are applied in this order: locks, adding the
                            // controls to the layout, a flip for HORIZONTAL, the freeze state, and
                            // finally the size update.
                            if (reader.Name == "tally_map_entry")
                            {
                                reader.ReadEndElement();
                                if (control != null)
                                {
                                    IDictionaryEnumerator lockEnum = itemLockedHash.GetEnumerator();
                                    while (lockEnum.MoveNext())
                                    {
                                        // Keys that are GPI inputs belong to the input axis; all
                                        // others belong to the output axis. An item with no
                                        // properties keeps its current lock state.
                                        TallyMapAxisOverlay.AxisItemProperties prop = (lockEnum.Key is GPIInputCfg ? control.GetInputAxisOverlay() : control.GetOutputAxisOverlay()).GetAxisItemProperty(lockEnum.Key);
                                        if (prop != null)
                                            prop.Locked = (bool)lockEnum.Value;
                                    }
                                    control.AddTallyControlsToLayout();
                                    // The control was built vertical, so one flip gives a saved
                                    // HORIZONTAL orientation.
                                    if (layout == TallyMapAxisOverlay.Orientation.HORIZONTAL)
                                        control.FlipAxis();
                                    control.FreezeAxis(freezeAxis);
                                    control.UpdateTotalControlSize();
                                }
                                // Returns true even when the name matched no map, because the
                                // entry has still been consumed.
                                return true;
                            }
                        }
                    }
                    else
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "output_device":
                                    reader.MoveToAttribute("name");
                                    reader.ReadAttributeValue();
                                    itemName = reader.Value;
                                    reader.MoveToAttribute("type");
                                    reader.ReadAttributeValue();
                                    itemType = reader.Value;
                                    gpiOut = null;
                                    // The item is added only when the map exists, both attributes
                                    // are non-empty and the type is GPIOutputConfiguration.
                                    // Generic items and names that match no output are read and
                                    // dropped.
                                    if (tallyMap != null && control != null && !string.IsNullOrEmpty(itemName) && !String.IsNullOrEmpty(itemType))
                                    {
                                        if (itemType == "GPIOutputConfiguration")
                                        {
                                            gpiOut = Tables.GetGPIOutput(itemName);
                                        }
                                        if (gpiOut != null)
                                        {
                                            control.GetOutputAxisOverlay().AddItem(gpiOut);
                                            // The grid is resized after each added item.
                                            // Crosspoints elements come after all devices in the
                                            // writer, so by then the grid has a cell for every
                                            // saved index.
                                            control.GetGridOverlay().UpdateGridDimensions();
                                            control.GetOutputAxisOverlay().BuildShapeCache(true);
                                        }
                                    }
                                    // A missing locked attribute means unlocked. bool.Parse
                                    // accepts True or False in any casing and throws on anything
                                    // else, which fails this entry and the load.
                                    if (reader.MoveToAttribute("locked"))
                                    {
                                        reader.ReadAttributeValue();
                                        lockAxis = bool.Parse(reader.Value);
                                    }
                                    else
                                        lockAxis = false;
                                    if (gpiOut != null)         // Should only lock if it is not null
                                        itemLockedHash[gpiOut] = lockAxis;
                                    break;
                                case "input_device":
                                    reader.MoveToAttribute("name");
                                    reader.ReadAttributeValue();
                                    itemName = reader.Value;
                                    reader.MoveToAttribute("type");
                                    reader.ReadAttributeValue();
                                    itemType = reader.Value;
                                    gpiIn = null;
                                    // Mirror of the output case: only GPIInputConfiguration items
                                    // found by Tables.GetGPIInput are added to the input axis.
                                    if (tallyMap != null && control != null && !string.IsNullOrEmpty(itemName) && !String.IsNullOrEmpty(itemType))
                                    {
                                        if (itemType == "GPIInputConfiguration")
                                        {
                                            gpiIn = Tables.GetGPIInput(itemName);
                                        }
                                        if (gpiIn != null)
                                        {
                                            control.GetInputAxisOverlay().AddItem(gpiIn);
                                            control.GetGridOverlay().UpdateGridDimensions();
                                            control.GetInputAxisOverlay().BuildShapeCache(true);
                                        }
                                    }
                                    if (reader.MoveToAttribute("locked"))
                                    {
                                        reader.ReadAttributeValue();
                                        lockAxis = bool.Parse(reader.Value);
                                    }
                                    else
                                        lockAxis = false;
                                    if (gpiIn != null)          // Should only lock if it is not null
                                        itemLockedHash[gpiIn] = lockAxis;
                                    break;
                                case "crosspoints":
                                    // Cells are selected only when the map exists. One y can come
                                    // with several columns in x.
                                    if (tallyMap != null && control != null)
                                    {
                                        if (reader.MoveToAttribute("y"))
                                        {
                                            reader.ReadAttributeValue();
                                            r = reader.Value;
                                        }
                                        if (reader.MoveToAttribute("x"))
                                        {
                                            reader.ReadAttributeValue();
                                            c = reader.Value;
                                        }
                                        // The whole element is skipped when the row text is not
                                        // numeric.
                                        if (tallyMap != null && control != null && Utils.IsNumeric(r))
                                        {          // handles one x; many y
                                            // Splitting keeps empty pieces, which IsNumeric then
                                            // rejects. For example, y="2" x="0,3" yields row 2
                                            // with columns 0 and 3.
                                            string[] columnList = c.Split(new char[] { ',' });
                                            int rowIdx = Convert.ToInt32(r);
                                            foreach (string cur in columnList)
                                            {
                                                if (Utils.IsNumeric(cur))
                                                {
                                                    int colIdx = Convert.ToInt32(cur);
                                                    // Each saved link is added, so an output keeps all of its inputs;
                                                    // a link another layout already set stays set
                                                    bool horizontal = layout == TallyMapAxisOverlay.Orientation.HORIZONTAL;
                                                    // With a HORIZONTAL layout, the saved row and column
                                                    // swap roles. For example, y="2" x="0,3" selects
                                                    // cells (2,0) and (2,3) when vertical, but (0,2) and
                                                    // (3,2) when horizontal, written as (y, x).
                                                    int y = horizontal ? colIdx : rowIdx, x = horizontal ? rowIdx : colIdx;
                                                    if (!control.GetGridOverlay().CrosspointSelected(y, x))
                                                        control.GetGridOverlay().ToggleCrossPoint(y, x);
                                                }
                                            }
                                        }

                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Read steps past the self-closing element, including ones this switch
                        // does not know.
                        reader.Read();
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and handed back through ex; LoadSessionTallyMapLayouts
                // rethrows it.
                Trace.WriteException(e);

                ex = e;
            }
            // Reached on an exception, or when the file ends before </tally_map_entry>.
            return false;
        }

        /// <summary>
        /// Reads tally_map_layouts and hands each entry to ReadTallyMapLayoutEntry. The section is
        /// optional. Child elements other than entries are skipped.
        /// </summary>
        private bool LoadSessionTallyMapLayouts(XmlTextReader reader, ref Exception ex)
        {
            string elementToRead = "tally_map_layouts";
            // For v1.1 schema files and greater - where the layouts are separated - need to disable some exception
            // handling across the function since the tally map layout table may be referencing GPI items in 
            // use by a device in a remote host.
            // Exceptions should be handled in the function(s) which are called within this function.

            try
            {
                // When the section is missing, nothing is read and true is returned, so files
                // without layouts still load.
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                switch (reader.Name)
                                {
                                    case "tally_map_entry":
                                        // ReadTallyMapLayoutEntry consumes the entry including its
                                        // end tag. A failure is rethrown here and caught below.
                                        if (!ReadTallyMapLayoutEntry(reader, false, ref ex))
                                        {
                                            throw ex;
                                        }
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                // An entry end tag that reaches this loop is consumed, and reading
                                // continues with the next sibling.
                                if (reader.Name == "tally_map_entry")
                                {
                                    reader.ReadEndElement();
                                    continue;
                                }
                                else if (reader.Name == elementToRead)
                                {
                                    // we've reached the end of the section.  Bail out and get out of this function.
                                    reader.ReadEndElement();
                                    return true;
                                }
                                // Any other end tag inside the section is consumed.
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <tally_map_layouts/> holds no entries; Read just steps past it.
                        reader.Read();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Logged and returned through ex; LoadSession rethrows it and the load fails.
                Trace.WriteException(e);
                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Reads one input_entry into a new GPIInputCfg that belongs to gpiInputUnit. It starts on
        /// the entry's start tag and returns the object just past its end tag. Each known child
        /// sets one property. An empty child is stepped over and leaves its property as
        /// constructed. An unknown child throws, so the method returns null with the exception in
        /// ex.
        /// </summary>
        private GPIInputCfg ReadGPIInputCfgEntry(XmlTextReader reader, GPIInputUnitCfg gpiInputUnit, ref Exception ex)
        {
            GPIInputCfg gpiInput = new GPIInputCfg(gpiInputUnit);
            string elementToRead = "input_entry";

            try
            {
                reader.ReadStartElement(elementToRead);
                while (!reader.EOF)
                {
                    if (!reader.IsEmptyElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            string s = reader.Name;
                            switch (s)
                            {
                                case "input_name":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.Name = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "address":
                                    reader.ReadStartElement(reader.Name);
                                    string addr = reader.ReadString();
                                    // The file holds zero-based addresses, so the value goes
                                    // straight to ZeroBasedAddress.
                                    gpiInput.ZeroBasedAddress = addr;
                                    reader.ReadEndElement();
                                    break;
                                case "normal_state_idx":
                                    reader.ReadStartElement(reader.Name);
                                    // ReadContentAsInt throws on non-integer text, which fails the
                                    // entry.
                                    gpiInput.DefaultStateIdx = reader.ReadContentAsInt();
                                    reader.ReadEndElement();
                                    break;
                                case "start_event_state_idx":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.StartEventStateIdx = reader.ReadContentAsInt();
                                    reader.ReadEndElement();
                                    break;
                                case "end_event_state_idx":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.EndEventStateIdx = reader.ReadContentAsInt();
                                    reader.ReadEndElement();
                                    break;
                                case "on_transition_count":
                                    reader.ReadStartElement(reader.Name);
                                    // Transition counts, timeout and debounce time are kept as the
                                    // strings found in the file.
                                    gpiInput.OnTransitionCount = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "off_transition_count":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.OffTransitionCount = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "event_timeout":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.EventTimeOut = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "debounce_time":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.DebounceTime = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "retrigger_mode":
                                    reader.ReadStartElement(reader.Name);
                                    gpiInput.RetriggerIdx = reader.ReadContentAsInt();
                                    reader.ReadEndElement();
                                    break;
                                default:
                                    // Unknown tags fail the entry; the caller rethrows, and the
                                    // whole load stops.
                                    throw new Exception("Unrecognized tag in <input_entry>: " + reader.Name);
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // Only the entry's own end tag ends the loop; the ReadEndElement calls
                            // above consume the children's end tags.
                            if (reader.Name == elementToRead)
                            {
                                reader.ReadEndElement();
                                return gpiInput;    // we only need to load one </entry>
                            }
                        }
                    }
                    else
                    {
                        reader.Read();          // No element to retrieve - move on.
                    }

                }
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            // Null means failure, and ex holds the cause.
            return null;
        }

        /// <summary>
        /// Reads one control_style element and builds a GPICfgControlStyle when its end tag
        /// arrives. Text children supply the name, description and column count. Comment entries
        /// are collected into a dictionary keyed by row index. The bitmaps and column names come
        /// from the attributes of self-closing elements. Unknown children are skipped with a trace
        /// message. Returns null with the exception in ex on failure.
        /// </summary>
        private GPICfgControlStyle ReadGPICustomStyleEntry(XmlTextReader reader, GPICfgControlStyle gpiCustStyle, ref Exception ex)
        {

            try
            {
                reader.ReadStartElement("control_style");
                string style_name = "";
                string style_desc = "";
                // Fields missing from the file keep these defaults: empty strings, zero counts and
                // empty collections.
                int truthTblColCnt = 0;
                int rowidx = 0;
                string tmpComment = "";
                List<String> resultBitmap = new List<string>();
                List<String> notCareBitmap = new List<string>();
                Dictionary<int, String> columnNameList = new Dictionary<int, string>();
                Dictionary<int, String> commentList = new Dictionary<int, string>();

                while (!reader.EOF)
                {
                    if (!reader.IsEmptyElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case "style_name":
                                    reader.ReadStartElement(reader.Name);
                                    style_name = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "style_desc":
                                    reader.ReadStartElement(reader.Name);
                                    style_desc = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "style_index":
                                    // no longer used
                                    reader.ReadStartElement(reader.Name);
                                    // The text is read and dropped so the next ReadEndElement
                                    // lands on the end tag.
                                    reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "input_column_count":
                                    reader.ReadStartElement(reader.Name);
                                    // Convert.ToInt32 throws FormatException on non-numeric text,
                                    // which fails the style.
                                    truthTblColCnt = Convert.ToInt32(reader.ReadString());
                                    reader.ReadEndElement();
                                    break;
                                case "comments":
                                    // comments and comment_entry are only stepped into. Their
                                    // row_index and value children are handled at this level and
                                    // paired at </comment_entry>.
                                    reader.Read();
                                    break;
                                case "comment_entry":
                                    reader.Read();
                                    break;
                                case "row_index":
                                    reader.ReadStartElement(reader.Name);
                                    rowidx = Convert.ToInt32(reader.ReadString());
                                    reader.ReadEndElement();
                                    break;
                                case "value":
                                    reader.ReadStartElement(reader.Name);
                                    // ReadString returns the text of the CDATA section the writer
                                    // stored.
                                    tmpComment = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                default:
                                    Trace.Write(new StackFrame(0, true).GetMethod().Name + ": Unrecognized element <" + reader.Name + ">.  Skipping...");
                                    reader.Skip();
                                    break;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            if (reader.Name == "comment_entry")
                            {
                                reader.ReadEndElement();
                                // Dictionary.Add throws on a repeated row index, so two comments
                                // for row 4 make the style fail and return null.
                                commentList.Add(rowidx, tmpComment);
                            }
                            else if (reader.Name == "comments")
                            {
                                reader.ReadEndElement();
                            }
                            else if (reader.Name == "control_style")
                            {
                                reader.ReadEndElement();

                                // style_index is not passed on; the constructor gets only the
                                // values gathered above.
                                return new GPICfgControlStyle(
                                    style_name,
                                    style_desc,
                                    truthTblColCnt,
                                    resultBitmap,
                                    notCareBitmap,
                                    columnNameList,
                                    commentList);
                            }
                        }
                    }
                    else
                    {
                        int i = 0;
                        switch (reader.Name)
                        {
                            /* Coded this way because result_bitmap can be up to unit16 value */
                            case "result_bitmap":
                                // Bitmap values come from attributes named byte0 upward, as many
                                // as the element has. For example, two attributes give byte0 then
                                // byte1, added to the list in that order.
                                for (i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute("byte" + i);
                                    reader.ReadAttributeValue();
                                    resultBitmap.Add(reader.Value);
                                }
                                break;
                            case "dontcare_bitmap":
                                for (i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute("byte" + i);
                                    reader.ReadAttributeValue();
                                    notCareBitmap.Add(reader.Value);
                                }
                                break;
                            case "input_column_names":
                                // Column names are read from input1 to inputN and keep those
                                // numbers as dictionary keys, matching the one-based keys the
                                // writer used.
                                for (i = 1; i <= reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute("input" + i);
                                    reader.ReadAttributeValue();
                                    columnNameList.Add(i, reader.Value);
                                }
                                break;
                        }
                        // Read steps past the self-closing element once its attributes are taken.
                        reader.Read();
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            // Null means failure, and ex holds the cause.
            return null;
        }

        /// <summary>
        /// Reads one output_entry into a new GPIOutputCfg of gpiOutputUnit, the same way the input
        /// reader works: known children set properties, empty children are skipped and unknown ones
        /// throw. The source device and zero-based source items are kept as written; LoadSession
        /// links Local and All outputs to inputs afterwards. Returns null with ex set on failure.
        /// </summary>
        private GPIOutputCfg ReadGPIOutputCfgEntry(XmlTextReader reader, GPIOutputUnitCfg gpiOutputUnit, ref Exception ex)
        {
            GPIOutputCfg gpiOutput = new GPIOutputCfg(gpiOutputUnit);

            try
            {
                reader.ReadStartElement("output_entry");
                while (!reader.EOF)
                {
                    if (!reader.IsEmptyElement)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            string s = reader.Name;
                            switch (s)
                            {
                                case "output_name":
                                    reader.ReadStartElement(reader.Name);
                                    gpiOutput.Name = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "address":
                                    reader.ReadStartElement(reader.Name);
                                    string addr = reader.ReadString();
                                    gpiOutput.ZeroBasedAddress = addr;
                                    reader.ReadEndElement();
                                    break;
                                case "default_state_idx":
                                    reader.ReadStartElement(reader.Name);
                                    gpiOutput.DefaultStateIdx = reader.ReadContentAsInt();
                                    reader.ReadEndElement();
                                    break;
                                case "source_device":
                                    reader.ReadStartElement(reader.Name);
                                    // Stored exactly as written; LoadSession later compares it
                                    // with Local and All.
                                    gpiOutput.ControlSourceDevice = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "source_item":
                                    reader.ReadStartElement(reader.Name);
                                    // each output can connect multiple GPIs as control signal inputs
                                    gpiOutput.ZeroBasedOriginalControlSourceItem = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "style_idx":
                                    reader.ReadStartElement(reader.Name);
                                    gpiOutput.ControlStyleIdx = reader.ReadContentAsInt();
                                    // After ReadContentAsInt the reader is on the end tag, so this
                                    // ReadString finds no text and returns an empty string.
                                    reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "period":
                                    reader.ReadStartElement(reader.Name);
                                    gpiOutput.Period = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                case "pulse_time":
                                    reader.ReadStartElement(reader.Name);
                                    gpiOutput.PulseTime = reader.ReadString();
                                    reader.ReadEndElement();
                                    break;
                                default:
                                    // Unknown tags fail the entry, and the caller rethrows.
                                    throw new Exception("Unrecognized tag in <output_entry>: " + reader.Name);
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            if (reader.Name == "output_entry")
                            {
                                reader.ReadEndElement();
                                // Called only after every field of the entry has been set from the
                                // file.
                                gpiOutput.BackupOriginalSettings();
                                return gpiOutput;    // we only need to load one </output>
                            }
                        }
                    }
                    else
                    {
                        reader.Read();          // No element to retrieve - move on.
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            return null;
        }

        /// <summary>
        /// Reads the required gpi_input_cfg section. Each input_unit_cfg must give, in device_name,
        /// the name of an interface device already loaded from the interface_device section. Its
        /// input_entry elements are read by ReadGPIInputCfgEntry and added to that unit's own list
        /// and hashes, and the unit goes into gpiInputList at its end tag. An unknown device, a
        /// missing device_name or a bad entry throws and returns false.
        /// </summary>
        private bool LoadSessionGPIInputCfg(XmlTextReader reader, ref Exception ex)
        {
            GPIInputUnitCfg gpiInputUnit = null;
            GPIInputCfg gpiInputEntry = null;
            string elementToRead = "gpi_input_cfg";

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);     // Start element <gpi_input_cfg>
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                // input_entry is checked before ReadStartElement because
                                // ReadGPIInputCfgEntry reads the start tag itself.
                                if (reader.Name == "input_entry")
                                {
                                    gpiInputEntry = ReadGPIInputCfgEntry(reader, gpiInputUnit, ref ex);
                                    if (gpiInputEntry != null)
                                    {
                                        AddGPIInputCfgOnUIThread(gpiInputUnit.GPIInput, gpiInputUnit.pkGPIInputHash,
                                            gpiInputUnit.nameGPIInputHash, gpiInputEntry);
                                    }
                                    else
                                    {
                                        // A null entry means ReadGPIInputCfgEntry failed; its
                                        // exception is rethrown to fail the section.
                                        throw ex;
                                    }
                                }
                                else
                                {
                                    reader.ReadStartElement(name);
                                    if (!isEmptyElement)
                                    {
                                        // find interface to which this id applies
                                        switch (name)
                                        {
                                            case "input_unit_cfg":
                                                break;
                                            case "device_name":
                                                string pelvanixDevName = reader.ReadString();
                                                // Devices are found by name in the interface device
                                                // table, so interface_device must be loaded first,
                                                // as LoadSession does.
                                                ParallelInterfaceDevice cfgInterface = Tables.Get4212InterfaceDevice(pelvanixDevName);
                                                if (cfgInterface == null)
                                                {
                                                    throw new Exception("Could not load PELVANIX interface device " 
                                                        + pelvanixDevName + " because it has not been defined");
                                                }
                                                else
                                                {
                                                    gpiInputUnit = new GPIInputUnitCfg(cfgInterface);
                                                    reader.ReadEndElement();
                                                }
                                                break;
                                            default:
                                                // Any other element before a device_name throws;
                                                // once a unit exists, such elements are entered and
                                                // ignored.
                                                if (gpiInputUnit == null)
                                                {
                                                    throw new Exception("<device_name> element is missing");
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == "input_unit_cfg")
                                {
                                    // A unit is added after its entries are in place, then cleared
                                    // for the next unit.
                                    if (gpiInputUnit != null)
                                    {
                                        AddGPIInputCfgUnitOnUIThread(gpiInputUnit);
                                        gpiInputUnit = null;
                                        gpiInputEntry = null;
                                    }
                                }
                                else if (reader.Name == elementToRead)      // End element </gpi_input_cfg>
                                {
                                    reader.ReadEndElement();
                                    return true;
                                }
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <gpi_input_cfg/> holds no units; Read just steps past it.
                        reader.Read();          // No element to retrieve - move on.
                    }
                }
                else
                {
                    // The section is required, so its absence fails the load.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Reads the custom_control_styles section, one GPICfgControlStyle per control_style
        /// element. Unlike the other section readers, it does not read the section's start tag
        /// first: the loop meets custom_control_styles as an ordinary element and enters it through
        /// the else branch. A missing section throws here, but LoadSession only logs that failure
        /// and continues from where the reader was.
        /// </summary>
        private bool LoadSessionCustomMonitoringStyle(XmlTextReader reader, ref Exception ex)
        {
            GPICfgControlStyle tmpStyleEntry = null;
            string elementToRead = "custom_control_styles";

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                if (reader.Name == "control_style")
                                {
                                    // The returned style goes into gpiMonitoringStyleList. A null
                                    // result means the entry failed, and its exception is
                                    // rethrown.
                                    tmpStyleEntry = ReadGPICustomStyleEntry(reader, tmpStyleEntry, ref ex);
                                    if (tmpStyleEntry != null)
                                    {
                                        AddCustomMonStyleOnUIThread(tmpStyleEntry);
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                                else
                                {
                                    // Enters the section's start tag, and any other start tag that
                                    // is not a style, without reading its content.
                                    reader.ReadStartElement(reader.Name);
                                }

                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == elementToRead)
                                {
                                    reader.ReadEndElement();
                                    return true;
                                }
                                // Any end tag other than the section's own is consumed.
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        // <custom_control_styles/> holds no styles; Read just steps past it.
                        reader.Read();          // No element to retrieve - move on.
                    }
                }
                else
                {
                    // Thrown without moving the reader, so a file without this section still
                    // reaches the GPI input section.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);        // Do not display the error message - just log it in debug mode

                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Works like the input section reader, for gpi_output_cfg. Each output_unit_cfg names a
        /// loaded interface device, its output_entry elements are read by ReadGPIOutputCfgEntry
        /// into the unit's own list and hashes, and the unit goes into gpiOutList at its end tag.
        /// LoadSession links the resulting outputs to local GPI inputs once both sections are
        /// loaded.
        /// </summary>
        private bool LoadSessionGPIOutputCfg(XmlTextReader reader, ref Exception ex)
        {
            GPIOutputUnitCfg gpiOutUnit = null;
            GPIOutputCfg gpiOutput = null;
            string elementToRead = "gpi_output_cfg";

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);     // Start element <gpi_output_cfg>
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                // Checked before ReadStartElement because ReadGPIOutputCfgEntry
                                // reads the start tag itself.
                                if (reader.Name == "output_entry")
                                {
                                    gpiOutput = ReadGPIOutputCfgEntry(reader, gpiOutUnit, ref ex);
                                    if (gpiOutput != null)
                                    {
                                        AddGPIOutputCfgOnUIThread(gpiOutUnit.GPIOutput, gpiOutUnit.pkGPIOutputHash, 
                                            gpiOutUnit.nameGPIOutputHash, gpiOutput);
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                                else
                                {
                                    reader.ReadStartElement(name);
                                    if (!isEmptyElement)
                                    {
                                        // find interface to which this id applies
                                        switch (name)
                                        {
                                            case "output_unit_cfg":
                                                break;
                                            case "device_name":
                                                string pelvanixDevName = reader.ReadString();
                                                // An unknown device name fails the whole load.
                                                ParallelInterfaceDevice cfgInterface = Tables.Get4212InterfaceDevice(pelvanixDevName);
                                                if (cfgInterface == null)
                                                {
                                                    throw new Exception("Could not load PELVANIX interface device " 
                                                        + pelvanixDevName + " because it has not been defined");
                                                }
                                                else
                                                {
                                                    gpiOutUnit = new GPIOutputUnitCfg(cfgInterface);
                                                    reader.ReadEndElement();
                                                }
                                                break;
                                            default:
                                                if (gpiOutUnit == null)
                                                {
                                                    throw new Exception("<device_name> element is missing");
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == "output_unit_cfg")
                                {
                                    if (gpiOutUnit != null)
                                    {
                                        // The unit is added after all its outputs are in its list,
                                        // then cleared for the next unit.
                                        AddGPIOutputCfgUnitOnUIThread(gpiOutUnit);
                                        gpiOutUnit = null;
                                        gpiOutput = null;
                                    }
                                }
                                else if (reader.Name == elementToRead)      // End element </gpi_output_cfg>
                                {
                                    reader.ReadEndElement();
                                    return true;
                                }
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        reader.Read();          // No element to retrieve - move on.
                    }
                }
                else
                {
                    // The section is required, so its absence fails the load.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Reads the required gpi_output_control_expression_cfg section. Each control_expression
        /// element starts a new GPICfgControlExpression; its name, operator and expression children
        /// are stored as text, and the expression goes into gpiCfgControlExprList at its end tag.
        /// The expression text stays as saved; LoadSession re-offsets the expressions this call
        /// adds. An unknown child, or a child outside a control_expression, throws.
        /// </summary>
        private bool LoadSessionGPIOutputControlExpressionCfg(XmlTextReader reader, ref Exception ex)
        {
            GPICfgControlExpression gpiControlExpr = null;
            string elementToRead = "gpi_output_control_expression_cfg";

            try
            {
                if (reader.Name == elementToRead)
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.ReadStartElement(elementToRead);     // Start element <gpi_output_control_expression_cfg>
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                string name = reader.Name;
                                bool isEmptyElement = reader.IsEmptyElement;
                                reader.ReadStartElement(name);
                                if (!isEmptyElement)
                                {
                                    switch (name)
                                    {
                                        case "control_expression":
                                            // Every control_expression start tag begins a fresh
                                            // expression object.
                                            gpiControlExpr = new GPICfgControlExpression();
                                            break;
                                        default:
                                            // A field before any control_expression start throws,
                                            // instead of being attached to nothing.
                                            if (gpiControlExpr == null)
                                            {
                                                throw new Exception("<control_expression> element is missing");
                                            }
                                            switch (name)
                                            {
                                                case "name":
                                                    gpiControlExpr.Name = reader.ReadString();
                                                    reader.ReadEndElement();
                                                    break;
                                                case "operator":
                                                    gpiControlExpr.Operator = reader.ReadString();
                                                    reader.ReadEndElement();
                                                    break;
                                                case "expression":
                                                    gpiControlExpr.Expression = reader.ReadString();
                                                    reader.ReadEndElement();
                                                    break;
                                                default:
                                                    throw new Exception("Unrecognized element <" + name + "> while reading XML file");
                                            }
                                            break;
                                    }
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                if (reader.Name == "control_expression")
                                {
                                    // Added at its end tag, then cleared so that fields outside an
                                    // expression are rejected.
                                    if (gpiControlExpr != null)
                                    {
                                        AddGPIOutputControlExpressionCfgOnUIThread(gpiControlExpr);
                                        gpiControlExpr = null;
                                    }
                                }
                                else if (reader.Name == elementToRead)      // End element </gpi_output_control_expression_cfg>
                                {
                                    reader.ReadEndElement();
                                    return true;
                                }
                                reader.ReadEndElement();
                            }
                        }
                    }
                    else
                    {
                        reader.Read();          // No element to retrieve - move on.
                    }
                }
                else
                {
                    // The section is required, so its absence fails the load.
                    throw new Exception("Missing <" + elementToRead + "> tag in XML file");
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteException(e);

                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Used for peaking at the file.  We only read the version
        /// and name from the file.
        /// </summary>
        /// <param name="sessionFile"></param>
        /// <param name="version"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public static bool PeekSessionMetadata(string sessionFile, ref string version, ref string name, ref string description)
        {
            Exception ex = null;

            try
            {
                FileInfo f = new FileInfo(sessionFile);
                // For a file that does not exist, nothing is read and the method returns true with
                // the ref arguments unchanged.
                if (f.Exists)
                {
                    XmlTextReader reader;
                    // stop at title; get session name
                    using (reader = new XmlTextReader(sessionFile))
                    {
                        // Same reader settings as LoadSession.
                        reader.XmlResolver = null;
                        reader.WhitespaceHandling = WhitespaceHandling.None;
                        reader.MoveToContent();

                        // The root must be named TallyConsoleApplication; any other root makes
                        // ReadStartElement throw and the method return false.
                        reader.ReadStartElement("TallyConsoleApplication");
                        // ReadToFollowing moves to the next session element, passing over whatever
                        // comes before it.
                        reader.ReadToFollowing("session");

                        reader.ReadStartElement("session");                 // enter session

                        // Always succeeds, because LoadSessionMetadata reads nothing.
                        if (!LoadSessionMetadata(reader, ref ex))
                        {
                            throw ex;
                        }
                        // The results come from the static _name, _description and _version
                        // fields, not from the file. When _name is null, the file name, extension
                        // included, is used.
                        if (_name == null)
                            name = f.Name;
                        else
                            name = _name;
                        description = _description;
                        version = _version;
                    }
                }
            }
            catch
            {
                // Any exception, including one from a malformed file, gives false.
                return false;
            }
            return true;
        }

    }
}
