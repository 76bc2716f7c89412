namespace SyreDex
{
    /// <summary>
    /// Internal interface; implementers rebuild their raw expression string on demand.
    /// </summary>
    interface IRawExpression
    {
        void UpdateRawExpression();   // Used to create a string of the 
    }
}
