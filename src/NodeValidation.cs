/*
 * Defines nine distinct short string codes as constants, such as "IP", "OP", "TA" and "GPI", so
 * they can be compared directly.
 */
namespace SyreDex
{
	public class NodeValidation
	{
		public const string RESOURCE_ITEM_INPUT = "IP";
		public const string RESOURCE_ITEM_OUTPUT = "OP";
		public const string PORT = "P";
		public const string SOURCE = "S";
		public const string DESTINATION = "D";
		public const string EXPRESSION = "E";
		public const string TALLY_AREA = "TA";
		public const string TALLY_TYPE = "TT";
		public const string GPI = "GPI";
	}
}
