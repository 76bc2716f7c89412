/*
 * Builds and parses the text names used for nodes. A single name is a semicolon-separated list of
 * tab, src and dest key=value pairs, and several names are joined with '|'. Two helpers map the
 * GPI input and output node names to and from DragDropObjectType.
 */
using System;
using System.Collections.Generic;

namespace SyreDex
{
	public class NodeName
	{
		public const string HARDWARE_TYPE = "Hardware";
		public const string INPUTOUTPUT_TYPE = "Inputs&Outputs";
		public const string LAYOUT_TYPE = "Layout";
		public const string GPI_TYPE = "GPIConfiguration";
		public const string GPI_OUTPUT_NODE = "GPIOutputConfiguration";
		public const string GPI_INPUT_NODE = "GPIInputConfiguration";
		public const string GPI_EXPRESSION_NODE = "GPIOutputControlExpression";
		public const string LAYOUT_NODE = "Layout";

		public const string GENERIC = "Generic";
		public const string MONITORING_STYLE = "MonitoringStyle";

		public static string Generate(string tab, string source, string destNodeName)
		{
			return String.Format("tab={0}; src={1}; dest={2}", tab, source, destNodeName);
		}

		public static string GenerateMultiNode(string [] nodeNameStrings)
		{
			// An empty first element adds no separator, so {"", "a"} gives "a". A later empty
			// element still adds one, so {"a", "", "b"} gives "a||b".
			string ret = "";
			for (int i = 0; i < nodeNameStrings.Length; i++)
			{
				if (ret != "")
				{
					ret += "|";
				}
				ret += nodeNameStrings[i];
			}
			return ret;
		}

		public static List<NodeNameStruct> ReadMultiNode(string nodeName)
		{
			// A value that contains '|' is split apart here, and a null nodeName throws.
			string [] splitstring = nodeName.Split('|');
			List<NodeNameStruct> nodes = new List<NodeNameStruct>();
			foreach (string str in splitstring)
			{
				NodeNameStruct node = NodeName.Read(str);
				nodes.Add(node);
			}

			return nodes;
		}

		public struct NodeNameStruct
		{
			public string tab;
			public string source;
			public string destNodeName;
		}
		public static NodeNameStruct Read(string nodeName)
		{
			// Trim removes the spaces Generate puts after each ';'. A segment without exactly one
			// '=', or with an unknown key, is skipped, and a missing key leaves its field null.
			string[] strings = nodeName.Split(';');
			NodeNameStruct nn = new NodeNameStruct();

			for (int i = 0; i < strings.Length; i++)
			{
				string[] keyValue = strings[i].Trim().Split('=');
				if (keyValue.Length == 2)
				{
					if (keyValue[0] == "tab")
					{
						nn.tab = keyValue[1];
					}
					else if (keyValue[0] == "src")
					{
						nn.source = keyValue[1];
					}
					else if (keyValue[0] == "dest")
					{
						nn.destNodeName = keyValue[1];
					}
				}
			}

			return nn;
		}

		public static DragDropObjectType ConvertToDragDropType(string nodeName)
		{
			switch (nodeName)
			{
				case GPI_INPUT_NODE:
					return DragDropObjectType.GPI_INPUTS;
				case GPI_OUTPUT_NODE:
					return DragDropObjectType.GPI_OUTPUTS;
								}
			// Any other name, including GENERIC, gives UNKNOWN, so an unmapped type sent through
			// ConvertFromDragDropType becomes "Generic" and then UNKNOWN.
			return DragDropObjectType.UNKNOWN;
		}

		public static string ConvertFromDragDropType(DragDropObjectType ddType)
		{
			switch (ddType)
			{
				case DragDropObjectType.GPI_INPUTS:
					return NodeName.GPI_INPUT_NODE;
				case DragDropObjectType.GPI_OUTPUTS:
					return NodeName.GPI_OUTPUT_NODE;
				default:
					return NodeName.GENERIC;
			}
		}
	}
}
