/*
 * Table entry for one parallel interface device, holding an editable binding list of its GPI
 * output settings and two public hashtables. Its Name comes from the device.
 */
using System.Collections;
using System.ComponentModel;
using System;

namespace SyreDex
{
    public class GPIOutputUnitCfg : TableEntry, ITableEntry
    {
        private BindingList<GPIOutputCfg> _gpiOutputTable;
        private ParallelInterfaceDevice _unit;
        public Hashtable pkGPIOutputHash;
        public Hashtable nameGPIOutputHash;

        /// <summary>
        /// Leaves the list, the hashtables and the device null, so reading Name afterwards throws
        /// NullReferenceException.
        /// </summary>
        public GPIOutputUnitCfg()
        {
        }
        
        public GPIOutputUnitCfg(ParallelInterfaceDevice unit)
        {
            pkGPIOutputHash = new Hashtable();
            nameGPIOutputHash = new Hashtable();
            _gpiOutputTable = new BindingList<GPIOutputCfg>();
            // Editing, adding and removing are all enabled so that bound controls can change the
            // list.
            _gpiOutputTable.AllowEdit = true;
            _gpiOutputTable.AllowNew = true;
            _gpiOutputTable.AllowRemove = true;
            _unit = unit;

            
        }

        public override String Name
        {
            get
            {
                return (_unit.Name);
            }
        }

        public BindingList<GPIOutputCfg> GPIOutput
        {
            get { return (_gpiOutputTable); }
        }

        public ParallelInterfaceDevice InterfaceUnit
        {
            get { return (_unit); }
        }
    }
}
