/*
 * Colours bars and places triangle and text markers on the price chart according to how price
 * moves around each bar's open. On the first tick of a bar, FirstTick turns the previous few bars
 * into flags, stores the new open and clears the broke-open flags. On every later tick,
 * MomentumTrade and then PaintBars test the current close against those flags. The flags, the
 * stored open and the bar number used in drawing tags are fields shared across ticks, so FirstTick
 * must run before the other two for each bar.
 */
#region Using declarations
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
#endregion

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
	public class TalveTec : Indicator
	{
		/// <summary>
		/// Starts true so the removal branches do nothing until a marker has been drawn; each draw
		/// sets it false and removing the stored tags sets it true again.
		/// </summary>
		private bool bRemoved = true;
		/// <summary>
		/// Tags of the most recent text and triangle markers; removals always use these, so each
		/// reassignment changes which objects a later removal deletes.
		/// </summary>
		private string sObjectText = "";
		private string sObjectTriangle = "";
		private double dLastClose;
		/// <summary>
		/// Bar 1 is one bar back: Green/Red1 record whether it closed exactly at its high or its
		/// low, with both false otherwise, while 2 to 4 compare successive closes further back.
		/// </summary>
		private bool bGreenBar1 = false;
		private bool bRedBar1 = false;
		private bool bGreenBar4 = false;
		private bool bRedBar4 = false;
		private bool bGreenBar2 = false;
		private bool bGreenBar3 = false;
		private bool bRedBar2 = false;
		private bool bRedBar3 = false;
		private int nOpenOffset = 10;
		private int nTrend = 4;
		private int nRangeReversalSize = 20;
		/// <summary>
		/// Both hold the current bar's open, captured on its first tick; dOpenPrice feeds
		/// MomentumTrade and dOpen feeds PaintBars.
		/// </summary>
		private double dOpenPrice = 0;
		private double dOpen = 0;
		/// <summary>
		/// Set once price trades on the far side of the open during the current bar and reset on
		/// each new bar; bBrokeOpen is also cleared whenever a marker is drawn.
		/// </summary>
		private bool bBrokeOpen = false;
		private bool bBrokeOpenPrice = false;
		/// <summary>
		/// Bar index captured on the first tick and appended to marker tags so each bar gets its
		/// own drawing objects, e.g. bar 152 yields Cont152.
		/// </summary>
		private int nCurrentBar = 0;
		private System.Windows.Media.Brush upColor				= System.Windows.Media.Brushes.Lime;
		
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "TalveTec";
				// Runs OnBarUpdate on each price change rather than once per bar, which the
				// open-crossing logic needs.
				Calculate									= Calculate.OnPriceChange;
				IsOverlay									= true;
				DisplayInDataBox							= true;
				DrawOnPricePanel							= true;
				DrawHorizontalGridLines						= true;
				DrawVerticalGridLines						= true;
				PaintPriceMarkers							= true;
				ScaleJustification							= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				//Disable this property if your indicator requires custom values that cumulate with each new market data event. 
				//See Help Guide for additional information.
				IsSuspendedWhileInactive					= true;
							
				string email = "vendor@mail.example";

				string yourName = "Example Vendor";

				string app = "ABC123SingleIndicator";
				string com = "https://vendor.example";
				var dev = yourName;
			
				IsSuspendedWhileInactive = true;
				// Registers the indicator with the platform's vendor licensing, using the
				// developer, product, site and contact values assembled above, and passes null as
				// the last argument.
				VendorLicense(dev, app, com, email, null);

				}
			else if (State == State.Active)
			{
			}
		}

		protected override void OnBarUpdate()
		{
			// Waits until the primary series reaches bar index 10, so the lookbacks of up to four
			// bars in FirstTick stay in range.
			if (CurrentBars[0] < 10)
				return;
			// The first tick only resets per-bar state and returns, so painting starts with the
			// bar's next price change.
			if (IsFirstTickOfBar)    
			{
				FirstTick() ;
				return ;		
			}
			switch (BarsInProgress)
			{
				case 0:
				{		
					// MomentumTrade runs first, so PaintBars, which may set or clear the same
					// BarBrushes slot, decides the bar's final colour.
					MomentumTrade() ;
					PaintBars() ;
					break ; 
				}
			}
			
		}
		#region Properties
		[Display(ResourceType = typeof(Custom.Resource), Name = "Open Offset", GroupName = "RangeSize", Order = 3)]
		[NinjaScriptProperty]
		public int OpenOffset
		{
			get
			{
				return nOpenOffset;
			}
			set
			{
				// Values below 1 are raised to 1, so the purple markers sit at least one tick from
				// the open.
				nOpenOffset = Math.Max(1, value);
			}
		}
		[Display(ResourceType = typeof(Custom.Resource), Name = "Bar Trend", GroupName = "RangeSize", Order = 2)]
		[NinjaScriptProperty]
		public int Trend
		{
			get
			{
				return nTrend;
			}
			set
			{
				nTrend = Math.Max(1, value);
			}
		}
		[Display(ResourceType = typeof(Custom.Resource), Name = "Range Revesal Size", GroupName = "RangeSize", Order = 2)]
		[NinjaScriptProperty]
		public int RangeReversalSize
		{
			get
			{
				return nRangeReversalSize;
			}
			set
			{
				nRangeReversalSize = Math.Max(1, value);
			}
		}
		
		#endregion
		public void FirstTick()
		{
			// Uses exact equality, so a close one tick below the high counts as neither green nor
			// red.
			if (CurrentBar > 4)
			{
				if (High[1] == Close[1])
				{
					bGreenBar1 = true ;
					bRedBar1 = false ;
				}
				else if (Low[1] == Close[1])
				{
					bGreenBar1		= false;
					bRedBar1		= true;										
				}
				else
				{
					bGreenBar1		= false;
					bRedBar1		= false;
				}
				// Each comparison is strict: with Close[1] at 100 and Close[2] at 100, bGreenBar2
				// is false and bRedBar2 is true.
				if (Close[1] > Close[2])
				{
					bGreenBar2			= true;					
					bRedBar2			= false;										
				}
				else
				{
					bGreenBar2		= false;
					bRedBar2		= true;
				}
				if (Close[2] > Close[3])
				{
					bGreenBar3			= true;					
					bRedBar3			= false;					
				}
				else
				{
					bGreenBar3		= false;
					bRedBar3		= true;
				}
				if (Close[3] > Close[4])
				{
					bGreenBar4			= true;					
					bRedBar4			= false;										
				}
				else
				{
					bGreenBar4		= false;
					bRedBar4		= true;
				}
			}
			// Gives each bar a fresh baseline, and clears the crossing flags, before MomentumTrade
			// and PaintBars run on its later ticks.
			dOpenPrice = Open[0] ;
			dOpen = Open[0] ;
			bBrokeOpen = false ;
			bBrokeOpenPrice = false;
			nCurrentBar = CurrentBar ;

			// Paints the finished previous bar purple when the new bar opens beyond the previous
			// open after that bar traded on the other side of it, e.g. Open[1] 100, Low[1] 99.5,
			// Open[0] 100.5.
			if (Open[0] > Open[1] && Low[1] < Open[1])
			{
				BarBrushes[1] = Brushes.Purple ;
			}
			else if (Open[0] < Open[1] && High[1] > Open[1])
			{
			 	BarBrushes[1] = Brushes.Purple ;
			}
			// Checked after the purple test, so white overrides purple when the last two bars
			// closed at opposite extremes.
			if (High[1] == Close[1] && Low[2] == Close[2])
			{
				BarBrushes[1] = Brushes.White ;
			}
			else if (High[2] == Close[2] && Low[1] == Close[1])
			{
				BarBrushes[1] = Brushes.White ;				
			}
		}
		/// <summary>
		/// Runs two independent if-chains on each tick: the first draws upward markers when price
		/// dips below the open and recovers, and the second, starting at the bare if below, draws
		/// downward ones. Both share bBrokeOpen and the tag fields, so the second chain sees
		/// whatever the first changed in the same tick.
		/// </summary>
		public void PaintBars()
		{
			// Trace within this chain with dOpen 100: a tick at 99.75 sets bBrokeOpen, then a tick
			// at 100.25 draws an orange Cont triangle at the low with its text five ticks lower
			// and clears bBrokeOpen. A later tick under 100 removes both objects and resets the
			// colours.
			if (bGreenBar1 == false && bGreenBar2 == true && bGreenBar3 == true)
			{
				if (bBrokeOpen == false)
					if (Close[0] < dOpen)
						bBrokeOpen = true;

				if (Close[0] > dOpen && bBrokeOpen == true)
				{
					sObjectText = "Cont" + nCurrentBar.ToString() ;
					sObjectTriangle = "up" + nCurrentBar.ToString() ;
					Draw.TriangleUp(this, sObjectTriangle, false, 0, Low[0], Brushes.Orange) ;
					Draw.Text(this, sObjectText,"Cont",0, Low[0] - (5 * TickSize), Brushes.Orange) ;
					BarBrushes[0] = Brushes.Orange ;
					CandleOutlineBrushes[0] = Brushes.Orange ;
					bRemoved = false ;
					bBrokeOpen = false ;
				}
				if (Close[0] < dOpen )
				{
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
					}
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;
				}
			}
			else if (bGreenBar1 == false && bGreenBar2 == false && bGreenBar3 == false)
			{
				if (bBrokeOpen == false)
					if (Close[0] < dOpen)
						bBrokeOpen = true;
				// Unlike the Cont branch, this one reassigns the tags on any close above the open,
				// even when nothing is drawn.
				if (Close[0] > dOpen)
				{
					sObjectText = "up" + nCurrentBar.ToString() ;
					sObjectTriangle = "MomTurn" + nCurrentBar.ToString() ;
					if (bBrokeOpen)
					{
						Draw.TriangleUp(this, sObjectText, false, 0, Low[0], Brushes.Yellow) ;
						Draw.Text(this, sObjectTriangle,"Turn",0,Low[0] - (5 * TickSize), Brushes.Yellow) ;
						BarBrushes[0] = Brushes.Yellow ;
						CandleOutlineBrushes[0] = Brushes.Yellow ;
						bRemoved = false ;
						bBrokeOpen = false ;
					}				
				}
				if (Close[0] < dOpen )
				{
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
					}
				}
			}
			else if (bGreenBar1 == true)
			{
				if (bBrokeOpen == false)
					if (Close[0] < dOpen)
						bBrokeOpen = true;
				if (Close[0] > dOpen && bBrokeOpen == true)
				{
					sObjectText = "up" + nCurrentBar.ToString() ;
					sObjectTriangle = "Mom" + nCurrentBar.ToString() ;
					// Placed relative to the open rather than the low: with OpenOffset 10 and
					// TickSize 0.25, the triangle sits 2.5 below the open and the text 3.0 below.
					Draw.TriangleUp(this, sObjectText, false, 0, Open[0] - (nOpenOffset * TickSize), Brushes.Purple) ;
					Draw.Text(this, sObjectTriangle,"mom",0, Open[0] - ((2+nOpenOffset) * TickSize), Brushes.Purple) ;
					BarBrushes[0] = Brushes.Purple ;
					CandleOutlineBrushes[0] = Brushes.Purple ;
					bRemoved = false ;
					bBrokeOpen = false ;
				}
				if (Close[0] < dOpen)
				{
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;			
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
					}
				}
			}
			// Starts a separate chain, so it is evaluated even when a branch above already ran on
			// this tick.
			if (bGreenBar1 == true && bGreenBar2 == false && bGreenBar3 == false)
			{
				if (bBrokeOpen == false)
					if (Close[0] > dOpen)
						bBrokeOpen = true;
				// Mirrors the upward cases: price must first trade above the open, then a close
				// below it draws the marker at the high with the text above.
				if (Close[0] < dOpen && bBrokeOpen == true)
				{
					sObjectText = "Cont" + nCurrentBar.ToString() ;
					sObjectTriangle = "down" + nCurrentBar.ToString() ;
					Draw.TriangleDown(this, sObjectTriangle, false, 0, High[0], Brushes.Orange) ;
					Draw.Text(this, sObjectText,"Cont",0, High[0] + (5 * TickSize), Brushes.Orange) ;
					BarBrushes[0] = Brushes.Orange ;
					CandleOutlineBrushes[0] = Brushes.Orange ;
					bRemoved = false ;
					bBrokeOpen = false ;
				}
				if (Close[0] > dOpen )
				{
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
						return ;
					}
				}
			}
			else if (bGreenBar1 == true && bGreenBar2 == true && bGreenBar3 == true)
			{
				if (bBrokeOpen == false)
					if (Close[0] > dOpen)
						bBrokeOpen = true;
				if (Close[0] < dOpen)
				{
					if (bBrokeOpen)
					{
						sObjectText = "Turn" + nCurrentBar.ToString() ;
						sObjectTriangle = "up" + nCurrentBar.ToString() ;
						Draw.TriangleDown(this, sObjectTriangle, false, 0, High[0], Brushes.Yellow) ;
						Draw.Text(this, sObjectText,"Turn",0,High[0] + (5 * TickSize), Brushes.Yellow) ;
						BarBrushes[0] = Brushes.Yellow ;
						CandleOutlineBrushes[0] = Brushes.Yellow ;
						bRemoved = false ;
						bBrokeOpen = false ;
						return ;
					}
				}
				else
				{
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
						return ;
					}
				}
			}
			else if (bGreenBar1 == false)
			{
				if (bBrokeOpen == false)
					if (Close[0] > dOpen)
						bBrokeOpen = true;
				if (Close[0] < dOpen && bBrokeOpen == true)
				{
					sObjectText = "Mom" + nCurrentBar.ToString() ;
					sObjectTriangle = "down" + nCurrentBar.ToString() ;
					Draw.TriangleDown(this, sObjectTriangle, false, 0, Open[0] + (nOpenOffset * TickSize), Brushes.Purple) ;
					Draw.Text(this, sObjectText,"mom",0, Open[0] + ((2 + nOpenOffset) * TickSize), Brushes.Purple) ;
					BarBrushes[0] = Brushes.Purple ;
					CandleOutlineBrushes[0] = Brushes.Purple ;
					bRemoved = false ;
					bBrokeOpen = false ;
				}
				if (Close[0] > dOpen )
				{
					if (bRemoved == false)
					{
						RemoveDrawObject(sObjectText) ;
						RemoveDrawObject(sObjectTriangle) ;
						bRemoved = true ;
					}
					BarBrushes[0] = null;
					CandleOutlineBrushes[0] = null ;
				}				
			}
			
		}
		/// <summary>
		/// Paints the bar purple when price crosses the current open against the direction of bar
		/// 1's close and then crosses back. bBrokeOpenPrice stays set until the next bar, so every
		/// later recross toggles the colour. Example: bar 1 closed at its high and the open is 100;
		/// a tick at 99.75 sets the flag, 100.25 turns the bar purple and 99.5 clears it.
		/// </summary>
		public void MomentumTrade()
		{
			if (bGreenBar1 == true && Close[0] < dOpenPrice)
				bBrokeOpenPrice = true;
			if (bRedBar1 == true && Close[0] > dOpenPrice)
				bBrokeOpenPrice = true;
			if (bGreenBar1 == true && bBrokeOpenPrice == true && Close[0] > dOpenPrice)
			{
				BarBrushes[0] = Brushes.Purple ;
			}
			else if (bRedBar1 == true && bBrokeOpenPrice == true && Close[0] < dOpenPrice)
			{
				BarBrushes[0] = Brushes.Purple ;
			}
			// Checked after the purple branch so a close back on the wrong side of the open clears
			// the colour; a close exactly at the open changes nothing.
			if (bGreenBar1 == true && bBrokeOpenPrice == true && Close[0] < dOpenPrice)
			{
				BarBrushes[0] = null;
			}
			else if (bRedBar1 == true && bBrokeOpenPrice == true && Close[0] > dOpenPrice)
			{
				BarBrushes[0] = null;
			}

		}
		#region Properties
		/// <summary>
		/// XmlIgnore keeps the Brush out of XML settings, since brushes do not serialize directly,
		/// and UpColorSerialize carries the colour as a string instead.
		/// </summary>
		[Display(Name="Average Rising", Description="Select color for rising average", Order=2, GroupName="Plot Colors")]
		[XmlIgnore()]
		public System.Windows.Media.Brush UpColor
		{
			get { return upColor; }
			set { upColor = value; }
		}
		
		/// <summary>
		/// Hidden from the property grid; it exists to persist upColor through its string form.
		/// </summary>
		[Browsable(false)]
		public string UpColorSerialize
		{
			get { return Serialize.BrushToString(upColor); }
			set { upColor = Serialize.StringToBrush(value); }
		}
		
		#endregion
	}
}
