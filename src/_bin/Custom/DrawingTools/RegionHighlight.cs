/*
 * Declares an internal two-value enum, Time or Price, for region highlight modes.
 */
#region Using declarations
using System.Windows;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.DrawingTools
{
	internal enum RegionHighlightMode
	{
		Time,
		Price
	}
}
