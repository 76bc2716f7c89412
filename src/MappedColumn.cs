namespace SyreDex
{
    /// <summary>
    /// The column of a grid that an interface template maps; none is mapped by the editor yet.
    /// </summary>
    public class MappedColumn
    {
    }
}
