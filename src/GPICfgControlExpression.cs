/*
 * Holds one GPI output control expression as an operator word and a comma-separated item list.
 * Setting Operator looks the word up in operatorList and stores its position as OperatorTypes.
 * Setting Expression splits the items and classifies the list as numeric inputs, symbols or mixed.
 * Both setters recompute this derived state, so the getters reflect the last value set.
 */
using System;

namespace SyreDex
{
	public class GPICfgControlExpression : TableEntry, ITableEntry
	{
		/// <summary>
		/// The order must match OperatorTypes, because the Operator setter casts the list index to
		/// that enum; "OR" at index 3 maps to the fourth member.
		/// </summary>
		public static string[] operatorList =
			{
				"ON",
				"OFF",
				"AND",
				"OR",
				"NAND",
				"NOR",
				"XOR",
				"NOT"
			};

		public enum ItemListTypes
		{
			NONE,
			GPI_INPUTS,
			SYMBOLS,
			MIXED
		}

		public enum OperatorTypes
		{
			ON,
			OFF,
			AND,
			ORG,
			NAND,
			NOR,
			XOR,
			NOT,
			NONE
		}

		private string _operator;
		private OperatorTypes _operatorType = OperatorTypes.NONE;
		private ItemListTypes _listType;
		private string _expression;
		private string[] _expressionItems = new string[0];

		/// <summary>
		/// Empty entries left by adjacent commas are not counted: "1,,2" has three items but a
		/// count of two.
		/// </summary>
		public int ExpressionItemCount
		{
			get
			{
				int current = _expressionItems.Length;
				foreach (string item in _expressionItems)
				{
					if (String.IsNullOrEmpty(item))
					{
						current--;
					}
				}
				return current;
			}
		}

		public string[] ExpressionItems
		{
			get { return _expressionItems; }
		}

		public string Expression
		{
			get { return _expression; }
			set
			{
				_expression = value;

				// A null or empty expression leaves no items and no list type.
				if (!String.IsNullOrEmpty(_expression))
				{
					_expressionItems = _expression.Split(',');
					if (_expressionItems.Length > 0)
					{
						// The first item decides the expected kind. A later non-empty item of the
						// other kind makes the list MIXED and ends the scan, with _expressionItems
						// already split. Empty items are skipped, so "1,2,,3" stays GPI_INPUTS.
						bool isNumber = Utils.IsNumeric(_expressionItems[0]);
						for (int i = 0; i < _expressionItems.Length; i++)
						{
							if (!String.IsNullOrEmpty(_expressionItems[i]))
							{
								if (isNumber)
								{
									if (!Utils.IsNumeric(_expressionItems[i]))
									{
										_listType = ItemListTypes.MIXED;
										return;
									}
								}
								else
								{
									if (Utils.IsNumeric(_expressionItems[i]))
									{
										_listType = ItemListTypes.MIXED;
										return;
									}
								}
							}
						}

						if (isNumber)
						{
							_listType = ItemListTypes.GPI_INPUTS;
						}
						else
						{
							_listType = ItemListTypes.SYMBOLS;
						}
					}
					else
					{
						_listType = ItemListTypes.NONE;
					}
				}
				else
				{
					_expressionItems = new string[0];
					_listType = ItemListTypes.NONE;
				}
			}
		}

		public string Operator
		{
			get { return _operator; }
			set
			{
				_operator = value;
				_operatorType = OperatorTypes.NONE;
				// Matching is exact and case-sensitive; an unmatched value leaves NONE.
				for (int i = 0; i < operatorList.Length; i++)
				{
					if (operatorList[i] == value)
					{
						_operatorType = (OperatorTypes)i;
					}
				}
			}
		}

		public OperatorTypes OperatorType
		{
			get { return _operatorType; }
		}

		public ItemListTypes ListType
		{
			// Assigning Expression again recomputes this and overwrites any value set here.
			set { _listType = value; }
			get { return _listType; }
		}

		public GPICfgControlExpression()
		{
		}
	}
}
