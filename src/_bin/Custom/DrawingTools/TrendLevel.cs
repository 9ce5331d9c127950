/*
 * TrendLevel derives from PriceLevel and adds no members; its only code is a public parameterless
 * constructor.
 */
namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class TrendLevel : PriceLevel
	{
		public TrendLevel() {}
	}
}
