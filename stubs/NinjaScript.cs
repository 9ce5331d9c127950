// Stand-in for NinjaTrader 8: the script base that the host drives, its bar series and the Draw methods.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript
{
	public enum State
	{
		SetDefaults,
		Active
	}

	public enum Calculate
	{
		OnPriceChange
	}

	public class NinjaScriptPropertyAttribute : Attribute {}

	public class Series<T>
	{
		private readonly List<T> values = new List<T>();

		public T this[int barsAgo]
		{
			get { return values[values.Count - 1 - barsAgo]; }
			set { values[values.Count - 1 - barsAgo] = value; }
		}

		public void Add(T value)
		{
			values.Add(value);
		}
	}
}

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class PriceLevel {}

	public class DrawnObject
	{
		public string Kind { get; set; }
		public string Text { get; set; }
		public int Bar { get; set; }
		public double Price { get; set; }
		public Brush Brush { get; set; }
	}

	public static class Draw
	{
		/// <summary>
		/// isAutoScale is ignored here, where NinjaTrader uses it to let the object widen the
		/// chart's price scale.
		/// </summary>
		public static void TriangleUp(Indicators.Indicator owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			Add(owner, tag, "TriangleUp", null, barsAgo, y, brush);
		}

		public static void TriangleDown(Indicators.Indicator owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			Add(owner, tag, "TriangleDown", null, barsAgo, y, brush);
		}

		public static void Text(Indicators.Indicator owner, string tag, string text, int barsAgo, double y, Brush brush)
		{
			Add(owner, tag, "Text", text, barsAgo, y, brush);
		}

		private static void Add(Indicators.Indicator owner, string tag, string kind, string text, int barsAgo, double y, Brush brush)
		{
			owner.DrawObjects[tag] = new DrawnObject { Kind = kind, Text = text, Bar = owner.CurrentBar - barsAgo, Price = y, Brush = brush };
		}
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	public class Indicator
	{
		#region Settings
		public string Description { get; set; }
		public string Name { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public bool DisplayInDataBox { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool DrawHorizontalGridLines { get; set; }
		public bool DrawVerticalGridLines { get; set; }
		public bool PaintPriceMarkers { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		#endregion

		#region Bars
		public Series<double> Open { get; } = new Series<double>();
		public Series<double> High { get; } = new Series<double>();
		public Series<double> Low { get; } = new Series<double>();
		public Series<double> Close { get; } = new Series<double>();
		public Series<Brush> BarBrushes { get; } = new Series<Brush>();
		public Series<Brush> CandleOutlineBrushes { get; } = new Series<Brush>();
		public int CurrentBar { get; private set; } = -1;
		public int[] CurrentBars { get { return new[] { CurrentBar }; } }
		public int BarsInProgress { get; }
		public bool IsFirstTickOfBar { get; private set; }
		public double TickSize { get; set; }
		public State State { get; private set; }
		public Dictionary<string, DrawnObject> DrawObjects { get; } = new Dictionary<string, DrawnObject>();
		#endregion

		#region Host
		/// <summary>
		/// The stub sets the given state directly, where NinjaTrader steps a script through
		/// Configure, DataLoaded and later states in order.
		/// </summary>
		public void SetState(State state)
		{
			State = state;
			OnStateChange();
		}

		public void Update(double price, bool isNewBar)
		{
			if (isNewBar)
			{
				Open.Add(price);
				High.Add(price);
				Low.Add(price);
				Close.Add(price);
				BarBrushes.Add(null);
				CandleOutlineBrushes.Add(null);
				CurrentBar++;
			}
			else
			{
				High[0] = Math.Max(High[0], price);
				Low[0] = Math.Min(Low[0], price);
				Close[0] = price;
			}
			IsFirstTickOfBar = isNewBar;
			OnBarUpdate();
		}
		#endregion

		protected virtual void OnStateChange() {}

		protected virtual void OnBarUpdate() {}

		public void RemoveDrawObject(string tag)
		{
			DrawObjects.Remove(tag);
		}

		/// <summary>
		/// Throws on every call whatever the arguments, where NinjaTrader's VendorLicense lets a
		/// licensed user's script run on.
		/// </summary>
		protected void VendorLicense(string vendor, string product, string url, string email, object extra)
		{
			throw new InvalidOperationException("The vendor licence server refused " + product + " from " + vendor + ".");
		}
	}
}
