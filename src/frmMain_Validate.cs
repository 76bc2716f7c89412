/*
 * Checks the session's tables for errors. The menu handler opens a progress dialog, and its Shown
 * event starts a background thread that checks five sections in a fixed order, reports each
 * section and a percentage to the dialog, and gathers every error into one ValidationResult. Each
 * error keeps its section, page (the unit's index in its list), row and column index, so
 * SessionValidationNavigate can later choose the tree node, tab and cell again from these numbers.
 * A single output can also be checked on its own through the public ValidateGPIOutput, which
 * builds its own result. HasAddress and IsUInt16 apply one rule, a number that fits in 16 bits, to
 * addresses, counts and times.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SyreDex
{
    // File > Validate Configuration
    public partial class frmMain
    {
        /// <summary>
        /// The order here is the order in which sections are checked and their errors are added.
        /// With five sections each one is worth 20 percent of the progress bar.
        /// </summary>
        private static readonly ValidationSection[] validationSections = { ValidationSection.TSI_SYSTEMS,
            ValidationSection.PELVANIX_DEVICES, ValidationSection.GPI_INPUT_CONFIGURATION, ValidationSection.GPI_OUTPUT_CONFIGURATION,
            ValidationSection.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION };

        /// <summary>
        /// Checks the tables on a worker thread that starts once the dialog is shown. With no
        /// errors the worker closes the dialog (DialogResult OK) and "no errors" is reported;
        /// otherwise the dialog lists the errors until its OK button closes it.
        /// </summary>
        private void validateConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EndGridEdit();
            frmSessionValidate validateDialog = new frmSessionValidate();
            // Centers the dialog over the main window; for example Left 100, Width 800 and a
            // dialog 400 wide give 100 + (800 - 400) / 2 = 300.
            validateDialog.Location = new Point(Left + (Width - validateDialog.Width) / 2, Top + (Height - validateDialog.Height) / 2);
            // Shown comes after the dialog's own Shown handler has switched off grid validation
            validateDialog.Shown += delegate
            {
                // Starting the worker from Shown, and not before ShowDialog, means its first calls
                // find the dialog already on screen.
                Thread validateThread = new Thread(delegate () { ValidateSession(validateDialog); });
                // A background thread does not keep the process alive if the application exits
                // while validation is still running.
                validateThread.IsBackground = true;
                validateThread.Start();
            };
            if (validateDialog.ShowDialog(this) == DialogResult.OK)
            {
                MessageBox.Show(this, "No errors were found in the configuration.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its result has been read.
            validateDialog.Dispose();
        }

        // Runs on the worker thread; the dialog's methods post themselves to the UI thread
        private void ValidateSession(frmSessionValidate validateDialog)
        {
            // One result collects the errors of every section, so its count and IsValid cover the
            // whole configuration.
            ValidationResult result = new ValidationResult();
            for (int i = 0; i < validationSections.Length; i++)
            {
                validateDialog.SetValidationSection(validationSections[i]);
                ValidateSection(validationSections[i], result);
                // Integer arithmetic: after the first of five sections (i = 0) this gives 1 * 100
                // / 5 = 20, and after the last it gives exactly 100.
                validateDialog.SetProgress((i + 1) * 100 / validationSections.Length);
            }
            if (result.IsValid)
            {
                validateDialog.SetAlternateText("No errors found.");
                validateDialog.CrossThreadSafeClose();
            }
            else
            {
                validateDialog.SetValidationSection(ValidationSection.NONE);
                // The count is taken from the same error list that fills the grid, so the two
                // always agree.
                validateDialog.SetAlternateText(result.GetErrorList().Count + " error(s) found.");
                validateDialog.PopulateErrorGrid(result);
                validateDialog.ShowDetailsButton(true);
            }
        }

        /// <summary>
        /// TSI systems, devices and expressions are each a single table, so their errors use page
        /// 0; GPI inputs and outputs use the unit's index in its list as the page.
        /// </summary>
        private void ValidateSection(ValidationSection section, ValidationResult result)
        {
            switch (section)
            {
                case ValidationSection.TSI_SYSTEMS:
                    // The name and address lists are projected from the same list in the same
                    // order, so index row in both refers to the same grid row.
                    ValidateNamesAndIPAddresses(section, "TSI system", TSISystemList.tsiSystemList.Select(t => t.Name).ToList(),
                        TSISystemList.tsiSystemList.Select(t => t.IPAddress).ToList(), TSINameColumn.Index, TSIAddressColumn.Index, result);
                    break;
                case ValidationSection.PELVANIX_DEVICES:
                    ValidateNamesAndIPAddresses(section, "PELVANIX device", Tables.interfaceDevice4212List.Select(d => d.Name).ToList(),
                        Tables.interfaceDevice4212List.Select(d => d.ParallelIPAddress).ToList(), ParallelDeviceNameColumn.Index,
                        ParallelDeviceIPAddressColumn.Index, result);
                    break;
                case ValidationSection.GPI_INPUT_CONFIGURATION:
                    // The outer index is the unit's position in gpiInputList; FindUnitNode later
                    // uses it to find that unit's tree node.
                    for (int page = 0; page < Tables.gpiInputList.Count; page++)
                    {
                        for (int row = 0; row < Tables.gpiInputList[page].GPIInput.Count; row++)
                        {
                            ValidateGPIInput(Tables.gpiInputList[page], page, row, result);
                        }
                    }
                    break;
                case ValidationSection.GPI_OUTPUT_CONFIGURATION:
                    for (int page = 0; page < Tables.gpiOutList.Count; page++)
                    {
                        GPIOutputUnitCfg unit = Tables.gpiOutList[page];
                        for (int row = 0; row < unit.GPIOutput.Count; row++)
                        {
                            ValidateGPIOutput(unit, page, row, unit.GPIOutput[row], result);
                        }
                    }
                    break;
                case ValidationSection.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION:
                    for (int row = 0; row < Tables.gpiCfgControlExprList.Count; row++)
                    {
                        GPICfgControlExpression expression = Tables.gpiCfgControlExprList[row];
                        // An empty or unrecognized operator both count as having no operator,
                        // because only members of operatorList pass.
                        if (!GPICfgControlExpression.operatorList.Contains(expression.Operator))
                        {
                            result.AddError(section, 0, row, GPICfgExprOperatorColumn.Index, "Expression " + expression.Name + " has no operator.");
                        }
                        if (expression.ListType == GPICfgControlExpression.ItemListTypes.MIXED)
                        {
                            result.AddError(section, 0, row, GPICfgExpressionColumn.Index,
                                "Expression " + expression.Name + " mixes GPI inputs and symbols in its list.");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// TSI systems and devices: each has a name that no earlier row uses and a valid IP address.
        /// </summary>
        private static void ValidateNamesAndIPAddresses(ValidationSection section, string kind, List<string> names, List<string> addresses,
            int nameColumn, int addressColumn, ValidationResult result)
        {
            for (int row = 0; row < names.Count; row++)
            {
                string what = "The " + kind + " in row " + (row + 1);
                // A name of only spaces counts as empty, the same as null.
                if (String.IsNullOrEmpty(names[row]) || names[row].Trim().Length == 0)
                {
                    result.AddError(section, 0, row, nameColumn, what + " has no name.");
                }
                else if (names.IndexOf(names[row]) < row)
                {
                    // IndexOf returns the first occurrence, so only later repeats are reported;
                    // for names A, B, A only row 2 gets the error. The comparison is exact, so
                    // names that differ in case or in spaces around them count as different.
                    result.AddError(section, 0, row, nameColumn, "The " + kind + " name " + names[row] + " is used more than once.");
                }
                // The address is checked whether or not the name failed, so one row can get two
                // errors.
                if (!new IPAddress(addresses[row]).IsValidAddress())
                {
                    result.AddError(section, 0, row, addressColumn, what + " has no valid IP address.");
                }
            }
        }

        /// <summary>
        /// An input has a name and an address used once in its unit; the events it reports are set,
        /// with the counts, timeout and retrigger mode that the upload sends for them.
        /// </summary>
        private void ValidateGPIInput(GPIInputUnitCfg unit, int page, int row, ValidationResult result)
        {
            ValidationSection section = ValidationSection.GPI_INPUT_CONFIGURATION;
            GPIInputCfg input = unit.GPIInput[row];
            // Built before the name check, so an unnamed input's later messages read with an empty
            // name.
            string what = "Input " + input.Name + " of " + unit.Name;
            if (String.IsNullOrEmpty(input.Name) || input.Name.Trim().Length == 0)
            {
                result.AddError(section, page, row, GPIInputNameColumn.Index, "The input in row " + (row + 1) + " of " + unit.Name + " has no name.");
            }
            // An address that fails the check is not compared with the other inputs, and neither
            // are other inputs whose addresses fail.
            if (!HasAddress(input))
            {
                result.AddError(section, page, row, GPIInputAddressColumn.Index, what + " has no valid address.");
            }
            else if (unit.GPIInput.Take(row).Any(other => HasAddress(other) && other.Address == input.Address))
            {
                // Take(row) compares only the earlier rows, so the first input with a number is
                // accepted and each later copy is reported.
                result.AddError(section, page, row, GPIInputAddressColumn.Index, what + ": input number " + input.Address + " is used more than once.");
            }
            // A negative index means that no choice has been made in that column.
            if (input.DefaultStateIdx < 0)
            {
                result.AddError(section, page, row, GPIInputNormalStateColumn.Index, what + ": " + GPIInputNormalStateColumn.HeaderText + " is not set.");
            }
            if (input.StartEventStateIdx < 0)
            {
                result.AddError(section, page, row, GPIInputStartEventColumn.Index, what + ": " + GPIInputStartEventColumn.HeaderText + " is not set.");
            }
            else if (input.StartEventStateIdx >= GPIInputCfg.START_EVT_ON_OR_OFF_TRANSITION)
            {
                // Transition counts are checked only for start event indexes at or above
                // START_EVT_ON_OR_OFF_TRANSITION; lower start events skip the counts, the end
                // event and the timeout checks.
                if (!IsUInt16(input.OnTransitionCount))
                {
                    result.AddError(section, page, row, GPIInputOnTransitionColumn.Index, what + ": " + GPIInputOnTransitionColumn.HeaderText + " must be a number.");
                }
                if (!IsUInt16(input.OffTransitionCount))
                {
                    result.AddError(section, page, row, GPIInputOffTransitionColumn.Index, what + ": " + GPIInputOffTransitionColumn.HeaderText + " must be a number.");
                }
                if (input.EndEventStateIdx < 0)
                {
                    result.AddError(section, page, row, GPIInputEndEventColumn.Index, what + ": " + GPIInputEndEventColumn.HeaderText + " is not set.");
                }
                else if (input.EndEventStateIdx == GPIInputCfg.END_EVT_REVERT_AFTER_TIMEOUT)
                {
                    // Timeout and retrigger mode are checked only when the end event is
                    // END_EVT_REVERT_AFTER_TIMEOUT.
                    if (!IsUInt16(input.EventTimeOut))
                    {
                        result.AddError(section, page, row, GPIInputTimeoutColumn.Index, what + ": " + GPIInputTimeoutColumn.HeaderText + " must be a number.");
                    }
                    if (input.RetriggerIdx < 0)
                    {
                        result.AddError(section, page, row, GPIInputRetriggerColumn.Index, what + ": " + GPIInputRetriggerColumn.HeaderText + " is not set.");
                    }
                }
            }
        }

        /// <summary>
        /// The checks of one output, as Validate Configuration makes them; the tally map sends a
        /// changed output at once only when it is valid.
        /// </summary>
        public ValidationResult ValidateGPIOutput(GPIOutputCfg output)
        {
            ValidationResult result = new ValidationResult();
            GPIOutputUnitCfg unit = output.GPIOutputUnit;
            // With no unit, or with a unit or output missing from its list, IndexOf or the null
            // case gives -1, so navigating to such an error stops at FindUnitNode.
            ValidateGPIOutput(unit, unit == null ? -1 : Tables.gpiOutList.IndexOf(unit), unit == null ? -1 : unit.GPIOutput.IndexOf(output), output, result);
            return result;
        }

        /// <summary>
        /// An output has an address, a source device that exists, source items that are inputs of
        /// its own device, a known control style, and the pulse time (and for a timer the period)
        /// as numbers.
        /// </summary>
        private void ValidateGPIOutput(GPIOutputUnitCfg unit, int page, int row, GPIOutputCfg output, ValidationResult result)
        {
            ValidationSection section = ValidationSection.GPI_OUTPUT_CONFIGURATION;
            // Without a unit the message leaves out the unit part, for example "Output X".
            string what = "Output " + output.Name + (unit != null ? " of " + unit.Name : "");
            if (!HasAddress(output))
            {
                result.AddError(section, page, row, GPIOutAddressColumn.Index, what + " has no valid address.");
            }
            string device = output.ControlSourceDevice;
            if (String.IsNullOrEmpty(device))
            {
                result.AddError(section, page, row, GPIOutSrcDeviceColumn.Index, what + " has no control source device.");
            }
            else if (device.StartsWith(GPIOutputCfg.CTRL_DEV_TSI_PREFIX) &&
                TSISystemList.GetTSISystem(device.Substring(GPIOutputCfg.CTRL_DEV_TSI_PREFIX.Length).Trim()) == null ||
                device.StartsWith(GPIOutputCfg.CTRL_DEV_PELVANIX_PREFIX) &&
                Tables.Get4212InterfaceDevice(device.Substring(GPIOutputCfg.CTRL_DEV_PELVANIX_PREFIX.Length).Trim()) == null)
            {
                // Reached when the name starts with the TSI or PELVANIX prefix and the rest,
                // trimmed, finds no system or device; && binds tighter than ||, and a name with
                // neither prefix, such as the timer, never gets here.
                result.AddError(section, page, row, GPIOutSrcDeviceColumn.Index, what + ": control source device " + device + " does not exist.");
            }
            // Only Local, All and Tally Map sources keep items: addresses of the device's own inputs
            if (!String.IsNullOrEmpty(output.ControlSourceItem))
            {
                // The input unit is the one on the same interface unit as the output's unit; with
                // no match, or no output unit, every item is reported missing.
                GPIInputUnitCfg inputUnit = unit == null ? null : Tables.gpiInputList.FirstOrDefault(u => u.InterfaceUnit == unit.InterfaceUnit);
                List<string> missing = new List<string>();
                // Items are split on commas and compared as they stand with the Address string of
                // each input whose address passes HasAddress.
                foreach (string item in output.ControlSourceItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (inputUnit == null || !inputUnit.GPIInput.Any(input => HasAddress(input) && input.Address == item))
                    {
                        missing.Add(item);
                    }
                }
                if (missing.Count > 0)
                {
                    // All missing items go into one error; for example items 3, 5 and 7, with only
                    // 5 found, report "3,7".
                    result.AddError(section, page, row, GPIOutSrcItemColumn.Index, what + ": control source item(s) " + String.Join(",", missing.ToArray()) +
                        " name no input of " + (unit != null ? unit.Name : "its device") + ".");
                }
            }
            if (String.IsNullOrEmpty(output.ControlStyleName))
            {
                result.AddError(section, page, row, GPIOutStyleColumn.Index, what + ": " + GPIOutStyleColumn.HeaderText + " is not set.");
            }
            else if (!GPIOutputCfg.controlStyleList.Contains(output.ControlStyleName))
            {
                result.AddError(section, page, row, GPIOutStyleColumn.Index, what + ": " + GPIOutStyleColumn.HeaderText + " " + output.ControlStyleName + " does not exist.");
            }
            // The upload converts a given pulse time, and for a timer source the period too
            if (device == GPIOutputCfg.CTRL_DEV_TIMER ? !IsUInt16(output.PulseTime) : !String.IsNullOrEmpty(output.PulseTime) && !IsUInt16(output.PulseTime))
            {
                // For a timer source the pulse time is required; for other sources an empty pulse
                // time passes and only a given one must fit in 16 bits. For example "" fails with
                // a timer and passes otherwise, and "70000" fails either way.
                result.AddError(section, page, row, GPIOutPulseColumn.Index, what + ": " + GPIOutPulseColumn.HeaderText + " must be a number.");
            }
            // Only a timer source needs a period.
            if (device == GPIOutputCfg.CTRL_DEV_TIMER && !IsUInt16(output.Period))
            {
                result.AddError(section, page, row, GPIOutPeriodColumn.Index, what + ": " + GPIOutPeriodColumn.HeaderText + " must be a number.");
            }
        }

        // A stored address that the upload can send as a 16-bit number
        private static bool HasAddress(GPIOEntry entry)
        {
            // Both the zero-based form and the stored Address must be numeric, and the Address
            // must also fit in 16 bits.
            return Utils.IsNumeric(entry.ZeroBasedAddress) && IsUInt16(entry.Address);
        }

        private static bool IsUInt16(string value)
        {
            ushort number;
            // IsNumeric must hold and the value must parse as an unsigned 16-bit number: "65535"
            // passes, while "65536" and "-1" fail because they are out of range.
            return Utils.IsNumeric(value) && UInt16.TryParse(value, out number);
        }

        /// <summary>
        /// Shows the table of an error as choosing its tree node does (the tab, the unit for inputs
        /// and outputs) and makes the error's cell current.
        /// </summary>
        public void SessionValidationNavigate(ValidationResult result, int row)
        {
            // A row outside the error list, or no result, leaves the view unchanged.
            if (result == null || row < 0 || row >= result.GetErrorList().Count)
            {
                return;
            }
            ValidationResult.ErrorEntry entry = result.GetErrorList()[row];
            UpdateTrees();
            // These defaults serve the three GPI sections; the two hardware sections replace both.
            MultiselectTreeView tree = GPIInputTree;
            TabPage tabPage = GPIIOConfigTabPage;
            TreeNode node = null;
            switch (entry._errSection)
            {
                case ValidationSection.TSI_SYSTEMS:
                    tree = hardwareTree;
                    tabPage = hardwareTabPage;
                    node = hardwareTree.Nodes["TSISystemsNode"];
                    break;
                case ValidationSection.PELVANIX_DEVICES:
                    tree = hardwareTree;
                    tabPage = hardwareTabPage;
                    node = hardwareTree.Nodes["PELVANIXDevicesNode"];
                    break;
                case ValidationSection.GPI_INPUT_CONFIGURATION:
                    node = FindUnitNode(GPIInputTree.Nodes["GPIInputCfgNode"], Tables.gpiInputList, entry._errPage);
                    break;
                case ValidationSection.GPI_OUTPUT_CONFIGURATION:
                    node = FindUnitNode(GPIInputTree.Nodes["GPIOutCfgNode"], Tables.gpiOutList, entry._errPage);
                    break;
                case ValidationSection.GPI_OUTPUT_CONTROL_EXPRESSION_CONFIGURATION:
                    node = GPIInputTree.Nodes["GPIConfigExprNode"];
                    break;
            }
            // No node is found for NONE, for a page outside its list, or for a unit whose node is
            // no longer in the tree.
            if (node == null)
            {
                return;
            }
            tree.UnselectAll();
            tree.SelectNode(node);
            if (node.Parent != null)
            {
                // The parent is expanded so that the selected unit node can be seen.
                node.Parent.Expand();
            }
            areaSelectionTab.SelectedTab = tabPage;
            ShowNodeTable(node);
            // The row may no longer exist if the table has shrunk since validation, and then only
            // the table is shown.
            if (currentGridView == null || entry._errRowIdx < 0 || entry._errRowIdx >= currentGridView.Rows.Count)
            {
                return;
            }
            // A column index outside the grid or a column that is not visible cannot become the
            // current cell, so the whole row is selected instead.
            if (entry._errColIdx >= 0 && entry._errColIdx < currentGridView.Columns.Count && currentGridView.Columns[entry._errColIdx].Visible)
            {
                currentGridView.CurrentCell = currentGridView[entry._errColIdx, entry._errRowIdx];
            }
            else
            {
                SelectTableRow(entry._errRowIdx);
            }
        }

        // The tree node of the unit at page in units
        private static TreeNode FindUnitNode<T>(TreeNode header, IList<T> units, int page)
        {
            if (page < 0 || page >= units.Count)
            {
                return null;
            }
            // Casting to object makes == compare references, so the node whose Tag is that same
            // unit object is found, not one that merely looks equal.
            return header.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == (object)units[page]);
        }
    }
}
