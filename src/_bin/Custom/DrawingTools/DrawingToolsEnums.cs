/*
 * Defines five text positions for drawing tools: the four corners and the centre. Their display
 * names come through the resource-based enum converter named in the attribute.
 */
using System.ComponentModel;
using System.Windows;
using NinjaTrader.Custom;
using NinjaTrader.Custom.Gui.DrawingTool;
using NinjaTrader.Gui;
using NinjaTrader.Gui.DrawingTools;
using NinjaTrader.NinjaScript.DrawingTools;
using TypeConverter = System.ComponentModel.TypeConverter;

namespace NinjaTrader.NinjaScript.DrawingTools
{
	[TypeConverter("NinjaTrader.Custom.ResourceEnumConverter")]
	public enum TextPosition
	{
		BottomLeft,
		BottomRight,
		Center,
		TopLeft,
		TopRight
	}
}
