// Does NinjaTrader's part for TalveTec and no more: loads it, feeds it a price file and prints the bars and drawings.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

namespace Example
{
	public static class Program
	{
		// args[0]: one bar a line, that bar's trade prices in order.
		public static int Main(string[] args)
		{
			var script = new TalveTec { TickSize = 0.25 };
			try
			{
				// A refused licence ends the run with exit code 1 before any bar is read.
				script.SetState(State.SetDefaults);
			}
			catch (InvalidOperationException refusal)
			{
				Console.Error.WriteLine(refusal.Message);
				return 1;
			}
			script.SetState(State.Active);
			foreach (string line in File.ReadAllLines(args[0]))
			{
				// InvariantCulture reads "99.5" the same in any locale; a blank line opens no bar,
				// and a token that is not a number throws.
				double[] prices = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(price => double.Parse(price, CultureInfo.InvariantCulture)).ToArray();
				for (int i = 0; i < prices.Length; i++)
					script.Update(prices[i], i == 0);
			}
			// Counting barsAgo down prints the oldest bar first, as bar 0; with no bars CurrentBar
			// stays -1 and nothing prints.
			for (int barsAgo = script.CurrentBar; barsAgo >= 0; barsAgo--)
				Console.WriteLine("bar {0}: O {1} H {2} L {3} C {4} brush {5} outline {6}", script.CurrentBar - barsAgo, script.Open[barsAgo], script.High[barsAgo], script.Low[barsAgo], script.Close[barsAgo], script.BarBrushes[barsAgo], script.CandleOutlineBrushes[barsAgo]);
			foreach (var drawn in script.DrawObjects)
				Console.WriteLine("{0}: {1} {2} bar {3} at {4} {5}", drawn.Key, drawn.Value.Kind, drawn.Value.Text, drawn.Value.Bar, drawn.Value.Price, drawn.Value.Brush);
			return 0;
		}
	}
}
