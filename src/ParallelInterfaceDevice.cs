/*
 * Defines the abstract base for parallel-interface devices, adding connection, shutdown,
 * configuration-mode bracketing and raw byte sending on top of TableEntry.
 */
namespace SyreDex
{
public abstract class ParallelInterfaceDevice : TableEntry, ITableEntry
{
	protected bool _active;

    #region Abstract Methods

    public abstract string ParallelIPAddress { get; set; }
    
    public abstract bool Connect();
	public abstract void Disconnect();
    public abstract void CommLayerShutdown();
	public abstract void StartConfigurationMode();
	public abstract void EndConfigurationMode();	
	public abstract bool Send(byte[] data);

    #endregion

    #region virtual Methods

    /// <summary>
    /// Always reports true and discards assigned values unless a subclass overrides it.
    /// </summary>
    public virtual bool Active
    {
        get { return true; }
        set { }
    }

    #endregion
}
}
