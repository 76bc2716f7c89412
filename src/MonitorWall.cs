/*
 * Layout table whose layout is a LayoutGrid built from the wall itself.
 */
namespace SyreDex
{
	public class MonitorWall : LayoutTable
	{

		public MonitorWall()
		{
			_layout = new LayoutGrid(this);
		}
	}
}
