// Stand-in for NinjaTrader 8 and WPF: the GUI types, brushes and resources that the Custom folder names.
using System;
using System.ComponentModel;

namespace NinjaTrader.Cbi {}
namespace NinjaTrader.Data {}
namespace NinjaTrader.Gui.DrawingTools {}
namespace NinjaTrader.Custom.Gui.DrawingTool {}
namespace System.Windows.Controls {}

namespace System.Windows.Media
{
	public class Brush
	{
		private readonly string name;

		public Brush(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gives back the constructor's name, where WPF's SolidColorBrush.ToString gives its colour
		/// as a hex string.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public static class Brushes
	{
		public static readonly Brush Lime = new Brush("Lime");
		public static readonly Brush Orange = new Brush("Orange");
		public static readonly Brush Purple = new Brush("Purple");
		public static readonly Brush White = new Brush("White");
		public static readonly Brush Yellow = new Brush("Yellow");
	}
}

namespace NinjaTrader.Gui
{
	public static class Serialize
	{
		public static string BrushToString(System.Windows.Media.Brush brush)
		{
			return brush.ToString();
		}

		public static System.Windows.Media.Brush StringToBrush(string value)
		{
			return (System.Windows.Media.Brush)typeof(System.Windows.Media.Brushes).GetField(value).GetValue(null);
		}
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification
	{
		Right
	}
}

namespace NinjaTrader.Custom
{
	public static class Resource {}

	public class ResourceEnumConverter : EnumConverter
	{
		public ResourceEnumConverter(Type type) : base(type) {}
	}
}
