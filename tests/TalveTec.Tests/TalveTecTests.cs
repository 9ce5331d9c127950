/*
 * xUnit tests that drive TalveTec through the stub host's Update and check the bar brushes,
 * outline brushes and draw objects it leaves behind. AddBar opens a bar with its first price and
 * trades the rest inside that bar. AfterTenFlatBars first lays down ten bars at 100, because
 * nothing is painted before the eleventh bar. Each test builds its own script, so no test shares
 * state with another.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using NinjaTrader.Custom;
using NinjaTrader.NinjaScript.DrawingTools;
using Xunit;

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN.Tests
{
	public class TalveTecTests
	{
		#region Helpers
		// Opens a new bar at the first price, then trades the others in it, as the host does.
		private static void AddBar(TalveTec script, params double[] prices)
		{
			for (int i = 0; i < prices.Length; i++)
				script.Update(prices[i], i == 0);
		}

		private static TalveTec AfterTenFlatBars()
		{
			var script = new TalveTec();
			for (int i = 0; i < 10; i++)
				AddBar(script, 100);
			return script;
		}
		#endregion

		[Fact]
		public void SetDefaultsIsRefusedByTheLicence()
		{
			// The stub's VendorLicense puts the product it was given into its message, so this
			// checks the product name that is passed.
			var refusal = Assert.Throws<InvalidOperationException>(() => new TalveTec().SetState(State.SetDefaults));
			Assert.Contains("ABC123SingleIndicator", refusal.Message);
		}

		[Fact]
		public void FirstTickPaintsTheLastBarPurpleOnAnOpenPastItsWickAndWhiteOnAHighLowPair()
		{
			TalveTec script = AfterTenFlatBars();
			AddBar(script, 100, 101, 99, 99.5);
			AddBar(script, 99, 98, 98.5);
			AddBar(script, 100, 100.5);
			AddBar(script, 100.5, 100);
			AddBar(script, 100, 100.5);
			AddBar(script, 100.5);
			// BarBrushes counts back from the last bar: [5] is the 100/101/99/99.5 bar, [4] the
			// 99/98/98.5 bar, and [2] and [1] the 100.5/100 and 100/100.5 bars.
			Assert.Same(Brushes.Purple, script.BarBrushes[5]);
			Assert.Same(Brushes.Purple, script.BarBrushes[4]);
			Assert.Same(Brushes.White, script.BarBrushes[2]);
			Assert.Same(Brushes.White, script.BarBrushes[1]);
		}

		[Fact]
		public void MomentumTradePaintsTheBarPurpleWhilePriceIsBackPastTheOpen()
		{
			TalveTec afterHigh = AfterTenFlatBars();
			AddBar(afterHigh, 100, 101);
			AddBar(afterHigh, 101, 100.5, 101.5);
			Assert.Same(Brushes.Purple, afterHigh.BarBrushes[0]);
			// A further tick in the same bar at 100.5 is back below the bar's 101 open, and the
			// purple is cleared.
			afterHigh.Update(100.5, false);
			Assert.Null(afterHigh.BarBrushes[0]);

			TalveTec afterLow = AfterTenFlatBars();
			AddBar(afterLow, 101);
			AddBar(afterLow, 101, 100);
			AddBar(afterLow, 100, 100.5, 99.5);
			Assert.Same(Brushes.Purple, afterLow.BarBrushes[0]);
			afterLow.Update(100.5, false);
			Assert.Null(afterLow.BarBrushes[0]);

			TalveTec afterMiddle = AfterTenFlatBars();
			AddBar(afterMiddle, 100, 101);
			AddBar(afterMiddle, 101, 102, 100.5, 101);
			// This bar opens at 101, inside the previous bar's 100.5 to 102 range, and is left
			// unpainted.
			AddBar(afterMiddle, 101, 100.5, 101.5);
			Assert.Null(afterMiddle.BarBrushes[0]);
		}

		[Fact]
		public void PaintBarsDrawsAMomSignalOpenOffsetTicksBelowTheOpenAndRemovesItWhenPriceFallsBack()
		{
			TalveTec script = AfterTenFlatBars();
			script.OpenOffset = 3;
			script.TickSize = 0.25;
			AddBar(script, 100, 101);
			AddBar(script, 101, 100.5, 101.5);
			DrawnObject triangle = script.DrawObjects["up11"];
			DrawnObject label = script.DrawObjects["Mom11"];
			// The triangle sits OpenOffset ticks under the 101 open: 101 − 3 × 0.25 = 100.25. Both
			// tags end in 11, the CurrentBar of the bar being traded.
			Assert.Equal(("TriangleUp", 100.25), (triangle.Kind, triangle.Price));
			Assert.Equal(("mom", 99.75), (label.Text, label.Price));
			Assert.All(new[] { triangle.Brush, label.Brush, script.BarBrushes[0], script.CandleOutlineBrushes[0] }, brush => Assert.Same(Brushes.Purple, brush));
			script.Update(100.5, false);
			// Trading back to 100.5, under the open, removes both tagged objects and clears the
			// bar brush.
			Assert.Empty(script.DrawObjects);
			Assert.Null(script.BarBrushes[0]);
		}

		[Fact]
		public void SettingsNeverGoBelowOne()
		{
			// Each setter raises a value under one to one: 0 and −3 both become 1.
			var script = new TalveTec { OpenOffset = 0, Trend = -3, RangeReversalSize = 0 };
			Assert.Equal(1, script.OpenOffset);
			Assert.Equal(1, script.Trend);
			Assert.Equal(1, script.RangeReversalSize);
		}

		[Fact]
		public void TextPositionConvertsThroughItsNames()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(TextPosition));
			// TypeDescriptor finds the converter named on TextPosition; this stub's
			// ResourceEnumConverter is a plain EnumConverter, so the enum names convert as they
			// stand.
			Assert.IsType<ResourceEnumConverter>(converter);
			Assert.Equal("TopLeft", converter.ConvertToString(TextPosition.TopLeft));
			Assert.Equal(TextPosition.BottomRight, converter.ConvertFromString("BottomRight"));
		}

		[Fact]
		public void NothingIsPaintedBeforeTheEleventhBar()
		{
			var script = new TalveTec();
			for (int i = 0; i < 10; i++)
				AddBar(script, 100 + i, 99 + i, 101 + i);
			Assert.All(Enumerable.Range(0, 10), barsAgo => Assert.Null(script.BarBrushes[barsAgo]));
			Assert.Empty(script.DrawObjects);
		}
	}
}
