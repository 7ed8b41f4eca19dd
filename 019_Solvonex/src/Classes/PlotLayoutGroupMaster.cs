using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Solvonex.Utils;
using Solvonex.Edits;
using Solvonex.Helpers;
using Solvonex.Enums;
using Solvonex.Types;
using Solvonex.Interfaces;
using Solvonex.Instruments;
using Solvonex.Axis;

namespace Solvonex.Classes
{
	[Description("Plot Layout Group Master.")]
	public class PlotLayoutGroupMaster : PlotLayoutGroup
	{
		private int							m_DepthPixelsDataViewsVert;
		private int							m_DepthPixelsDataViewsHorz;

		private int							m_VertLeft;
		private int							m_VertRight;
		private int							m_HorzTop;
		private int							m_HorzBottom;

		private bool						m_HasDataViewVert = false;	//used to hide top and bottom items

		//---------------------------------------------------------------------------

		//--public------------------------------------------------------------------	

		public PlotLayoutGroupMaster() : base()
		{
			CreateObjects();
		}		

		//---------------------------------------------------------------------------
		
		//--public------------------------------------------------------------------
        
		public bool HasDataViewVert { get { return m_HasDataViewVert; } }

		//---------------------------------------------------------------------------

		//--private-----------------------------------------------------------------

		private int VertLeft { get { return m_VertLeft; } }
		private int VertRight { get { return m_VertRight; } }

		private int HorzTop { get { return m_HorzTop; } }
		private int HorzBottom { get { return m_HorzBottom; } }
		
		//---------------------------------------------------------------------------
        
		//--public------------------------------------------------------------------
        
		public void Reset()
		{
			ListAll.Clear();
			ListLeft.Clear();
			ListRight.Clear();
			ListTop.Clear();
			ListBottom.Clear();
			ListVert.Clear();
			ListHorz.Clear();
			m_HasDataViewVert = false;
		}

		//---------------------------------------------------------------------------
        
		//--private-----------------------------------------------------------------
        
		private void Sort()
		{
			ListLeft.Sort(SorterDockOrder);
			ListRight.Sort(SorterDockOrder);
			ListTop.Sort(SorterDockOrder);
			ListBottom.Sort(SorterDockOrder);

			ListVert.Sort(SorterOrientation);
			ListHorz.Sort(SorterOrientation);
		}

		//---------------------------------------------------------------------------
        
		//--public------------------------------------------------------------------
        
		public PlotLayoutBaseCollection Add(PlotLayoutBase value)
		{
			ListAll.Add(value);
			if (value.DockLeft) ListLeft.Add(value);
			if (value.DockRight) ListRight.Add(value);
			if (value.DockTop) ListTop.Add(value);
			if (value.DockBottom) ListBottom.Add(value);
			if (value.DockVertical) ListVert.Add(value);
			if (value.DockHorizontal) ListHorz.Add(value);
			// Only a data view docked vertically switches the layout into the vertical-data-view
			// mode. The flag stays set until Reset is called.
			if ((value as PlotDataView != null) && (value.DockVertical)) m_HasDataViewVert = true;
			
			// Returns the first matching side list. An item that docks to none of the four sides
			// gets ListBottom.
			if (value.DockLeft) return ListLeft;
			if (value.DockRight) return ListRight;
			if (value.DockTop) return ListTop;
			return ListBottom;
		}

		//--private-----------------------------------------------------------------

		private void TurnOffDockMargin(PlotLayoutBaseCollection list, int dockOrder, AlignmentQuadSide dockSide)
		{
			foreach (PlotLayoutBase item in list) if (item.DockOrder == dockOrder && item.DockSide == dockSide) item.DockMarginActual = 0;
		}

		private void UpdateDepthPixelsAndDockMarginActual(PaintArgs p)
		{
			for (int i = 0; i < ListAll.Count; i++)
			{
				PlotLayoutBase item = ListAll[i];

				item.Bounds = Rectangle.Empty;

				// In design mode, every non-data-view item gets a fixed block size, and data views
				// start at zero depth so that the ratio share decides their size.
				if (LayoutDesign)
				{
					item.DockMarginActual = 0;
					if (item as PlotDataView != null) item.DockDepthPixels = 0;
					else item.DockDepthPixels = PlotLayoutBase.BlockSize;
				}
				else
				{
					((IPlotLayout)item).CalculateDepthPixels(p);
					item.DockMarginActual = item.DockMargin;
				}
			}

			//turn off outside layout margins to make wasted space available
			if (ListVert.Count > 0) TurnOffDockMargin(ListVert, ListVert[0].DockOrder, ListVert[0].DockSide);
			else if (ListHorz.Count > 0) TurnOffDockMargin(ListHorz, ListHorz[0].DockOrder, ListHorz[0].DockSide);
		}

		private void UpdateDataViewDepthPixels(PlotLayoutBaseCollection value, double totalDepthRatio, int totalDepthPixels, ref int remainder)
		{
			// A zero total means there are no data views or every ratio is zero. Returning here
			// avoids a division by zero and leaves remainder untouched.
			if (totalDepthRatio == 0) return;
			for (int i = 0; i < value.Count; i++)
			{
				PlotDataView item = value[i] as PlotDataView;
				if (item != null) 
				{
					// Truncates to int, so the sum of the shares can fall short of
					// totalDepthPixels. The shortfall stays in remainder for DistributeRemainder.
					// Example: 100 pixels at ratios 1:1:1 gives 33 each, leaving 1 remainder.
					item.DockDepthPixels = (int)(totalDepthPixels * item.DockDepthRatio / totalDepthRatio);			
					remainder -= item.DockDepthPixels;
				}
			}
			
		}

		/// <summary>
		/// Items between the ends of ListVert and the nearest data view are marked as not inside
		/// layout, so they span the full Bounds width. Only items from the first data view through
		/// the last one stay inside and are clipped to VertLeft..VertRight.
		/// </summary>
		private void UpdateInsideLayoutFlags()
		{
			if (ListVert.Count <= 0) return;

			//setup inside layout flag for all right items up to but not including data view 
			//do this by setting inside layout to true then to false until data view found)		
			for (int i = 0; i < ListVert.Count; i++) ListVert[i].DockInsideLayout = true;
			for (int i = 0; i < ListVert.Count; i++)
			{
				if (ListVert[i] as PlotDataView != null) break;
				ListVert[i].DockInsideLayout = false;
			}

			//setup inside layout flag for all left items up to but not including data view			
			for (int i = 0; i < ListVert.Count; i++)
			{
				// Returns rather than breaks, because this is the last pass.
				if (ListVert[ListVert.Count - 1 - i] as PlotDataView != null) return;
				ListVert[ListVert.Count - 1 - i].DockInsideLayout = false;
			}
		}

		private void DistributeRemainder(PlotLayoutBaseCollection value, int remainder)
		{
			// Hands out one pixel per data view in list order and makes at most one pass. A
			// remainder larger than the number of data views is not fully used.
			if (remainder <= 0) return;
			for (int i = 0; i < value.Count; i++)
			{
				if (value[i] as PlotDataView != null)
				{
					value[i].DockDepthPixels++;
					remainder--;
					if (remainder == 0) return;
				}
			}
		}

		private double GetTotalDepthRatio(PlotLayoutBaseCollection value)
		{
			double result = 0.0;
			for (int i = 0; i < value.Count; i++) if (value[i] as PlotDataView != null) result += (value[i] as PlotDataView).DockDepthRatio;
			return result;
		}

		/// <summary>
		/// Sums slot depths from the end of ListVert back to the first data view it meets. Each
		/// DockOrder and DockSide group is counted once, using its deepest member.
		/// </summary>
		private int GetOuterDepthTop()
		{
			int result = 0;
			int current = -1;
			AlignmentQuadSide side = AlignmentQuadSide.None;
			for (int i = 0; i < ListVert.Count; i++)
			{
				PlotLayoutBase item = ListVert[ListVert.Count - 1 - i];
				if (item as PlotDataView != null) return result;
				if ((item.DockOrder != current) || (item.DockSide != side))
				{
					current = item.DockOrder;
					side = item.DockSide;
					result += GetDockMaxDepthPixels(ListVert, item.DockOrder, item.DockSide);
				}
			}
			return result;
		}

		/// <summary>
		/// The same as GetOuterDepthTop, but walking from the start of ListVert.
		/// </summary>
		private int GetOuterDepthBottom()
		{
			int result = 0;
			int current = -1;
			AlignmentQuadSide side = AlignmentQuadSide.None;
			for (int i = 0; i < ListVert.Count; i++)
			{
				PlotLayoutBase item = ListVert[i];
				if (item as PlotDataView != null) return result;
				if ((item.DockOrder != current) || (item.DockSide != side))
				{
					current = item.DockOrder;
					side = item.DockSide;
					result += GetDockMaxDepthPixels(ListVert, item.DockOrder, item.DockSide);
				}
			}
			return result;
		}

		private void SetStackingBounds(iRectangle bounds, PlotLayoutBase item)
		{
			double startPercent;
			double stopPercent;
			int left = bounds.Left;
			int top = bounds.Top;
			int right = bounds.Right;
			int bottom = bounds.Bottom;
			if ((item as PlotLayoutDockableDataView != null) && (!(item as PlotLayoutDockableDataView).LayoutFullSize))
			{	
				startPercent = (item as PlotLayoutDockableDataView).DockPercentStart;
				stopPercent = (item as PlotLayoutDockableDataView).DockPercentStop;
				if (item.DockVertical)
				{
					// Partial spans apply across the stacking direction. Vertical-docked items are
					// cut along the width, measured from the left. Example: a width of 200 with
					// start 0.25 and stop 0.75 gives a left edge of +50 and a right edge of +150.
					if (startPercent != 0) left = bounds.Left + (int)(bounds.Width * startPercent);
					if (stopPercent != 1) right = bounds.Left + (int)(bounds.Width * stopPercent);				
				}
				else
				{
					// Horizontal-docked items are measured from the bottom upward, so the start
					// percent moves the bottom edge and the stop percent moves the top edge.
					if (startPercent != 0) bottom = bounds.Bottom - (int)(bounds.Height * startPercent);
					if (stopPercent != 1) top = bounds.Bottom - (int)(bounds.Height * stopPercent);
				}
			}
			item.Bounds = iRectangle.FromLTRB(left, top, right, bottom);		
		}

		/// <summary>
		/// Updates last on every call, so callers must feed the items in list order for slot
		/// grouping to work.
		/// </summary>
		private bool LocationShift(ref PlotLayoutBase last, PlotLayoutBase current)
		{
			bool result;
			if (last == null) result = true;
			else if (last.DockOrder != current.DockOrder) result = true;
			else if (last.DockSide != current.DockSide) result = true;
			else result = false;
			last = current;
			return result;
		}

		private void SetDockVertRect(iRectangle bounds, PlotLayoutBase value)
		{						
			int top;
			PlotLayoutBase prev = null;

			//calculate end position of top item
			top = Bounds.Bottom;
			foreach (PlotLayoutBase item in ListVert) 
			{
				// Items sharing one DockOrder and DockSide count as a single slot, and that slot
				// is subtracted only once. The subtraction runs before the break, so the result is
				// the top of the requested item's own slot.
				if (LocationShift(ref prev, item)) top -= (item.DockMarginActual + item.DockDepthPixels);
				if (item == value) break;
			}

			//set right and left depending on dock inside layout flag
			if (value.DockInsideLayout)
			{
				bounds.Left = VertLeft;
				bounds.Right = VertRight;
			}
			else 
			{
				bounds.Left = Bounds.Left;
				bounds.Right = Bounds.Right;
			}
			bounds.Top = top;
			bounds.Height = value.DockDepthPixels;
		}

		private void SetDockHorzRect(iRectangle bounds, PlotLayoutBase value)
		{
			int left;
			PlotLayoutBase prev = null;

			left = Bounds.Left;
			foreach (PlotLayoutBase item in ListHorz) 
			{
				// The break comes before the addition, at the first item of the requested item's
				// slot, so left stops at the start of that slot. This is the reverse of the
				// vertical and left stacks, which step past the item's own slot.
				if (item.DockOrder == value.DockOrder && item.DockSide == value.DockSide) break;
				if (LocationShift(ref prev, item)) left += (item.DockMarginActual + item.DockDepthPixels);
			}

			bounds.Top = HorzTop;
			bounds.Bottom = HorzBottom;
			bounds.Left = left;
			bounds.Width = value.DockDepthPixels;
		}

		private void SetDockLeftRect(iRectangle bounds, PlotLayoutBase value)
		{
			int right;
			PlotLayoutBase prev = null;

			right = VertLeft;
			foreach (PlotLayoutBase item in ListLeft) 
			{
				if (LocationShift(ref prev, item)) right -= (item.DockMarginActual + item.DockDepthPixels);
				if (item == value) break;
			}

			bounds.Top = HorzTop;
			bounds.Bottom = HorzBottom;
			bounds.Left = right;
			bounds.Width = value.DockDepthPixels;
		}

		private void SetDockRightRect(iRectangle bounds, PlotLayoutBase value)
		{
			int left;
			PlotLayoutBase prev = null;

			left = VertRight;
			foreach (PlotLayoutBase item in ListRight) 
			{
				if (item.DockOrder == value.DockOrder && item.DockSide == value.DockSide) break;
				if (LocationShift(ref prev, item)) left += (item.DockMarginActual + item.DockDepthPixels);
			}
			
			bounds.Top = HorzTop;
			bounds.Bottom = HorzBottom;
			bounds.Left = left;
			bounds.Width = value.DockDepthPixels;
		}

		private void SetDockTopRect(iRectangle bounds, PlotLayoutBase value)
		{
			int top;
			PlotLayoutBase prev = null;

			//calculate end position of top item
			top = Bounds.Top - ListTop[0].DockMarginActual - ListTop[0].DockDepthPixels;
			foreach (PlotLayoutBase item in ListTop) 
			{
				if (LocationShift(ref prev, item)) top += (item.DockMarginActual + item.DockDepthPixels);
				if (item == value) break;
			}

			bounds.Left = Bounds.Left;
			bounds.Right = Bounds.Right;
			bounds.Top = top;
			bounds.Height = value.DockDepthPixels;
		}

		private void SetDockBottomRect(iRectangle bounds, PlotLayoutBase value)
		{
			int top;
			PlotLayoutBase prev = null;

			top = Bounds.Bottom;
			foreach (PlotLayoutBase item in ListBottom) 
			{
				if (LocationShift(ref prev, item)) top -= (item.DockMarginActual + item.DockDepthPixels);
				if (item == value) break;
			}
			
			bounds.Left = Bounds.Left;
			bounds.Right = Bounds.Right;
			bounds.Top = top;
			bounds.Height = value.DockDepthPixels;
		}



		
		private void UpdateChildrenBoundsWithNoVertDataView() 
		{
			iRectangle bounds = new iRectangle();
			foreach (PlotLayoutBase item in ListHorz) 
			{
				SetDockHorzRect(bounds, item);
				SetStackingBounds(bounds, item);
			}
			foreach (PlotLayoutBase item in ListTop) 
			{				
				SetDockTopRect(bounds, item);
				SetStackingBounds(bounds, item);
			}
			foreach (PlotLayoutBase item in ListBottom)
			{
				SetDockBottomRect(bounds, item);
				SetStackingBounds(bounds, item);
			}
		}

		private void UpdateChildrenBoundsWithVertDataView() 
		{
			iRectangle bounds = new iRectangle();
			foreach (PlotLayoutBase item in ListVert)  
			{
				SetDockVertRect(bounds, item);
				SetStackingBounds(bounds, item);
			}
			foreach (PlotLayoutBase item in ListLeft) 
			{
				SetDockLeftRect(bounds, item);
				SetStackingBounds(bounds, item);
			}
			foreach (PlotLayoutBase item in ListRight) 
			{
				SetDockRightRect(bounds, item);
				SetStackingBounds(bounds, item);
			}			
		}
        
		//---------------------------------------------------------------------------
        
		//--public------------------------------------------------------------------
		
		public void Calculate(PaintArgs p)
		{
			// Sorting must come first, because the slot walks and the inside-layout flags depend
			// on list order.
			Sort();

			UpdateDepthPixelsAndDockMarginActual(p);

			int zHeight = GetDepthPixels(ListVert);
			int zWidth = GetDepthPixels(ListHorz);

			// Free space for the data views. This can be negative when the fixed items are larger
			// than Bounds.
			m_DepthPixelsDataViewsVert = Bounds.Height - zHeight;
			m_DepthPixelsDataViewsHorz = Bounds.Width - zWidth;

			double totalDepthRatioVert = GetTotalDepthRatio(ListVert);
			double totalDepthRatioHorz = GetTotalDepthRatio(ListHorz);

			// Weights the horizontal ratio total up by 100 whenever a vertical data view exists,
			// so horizontal data views take only part of the free width. Example: two horizontal
			// views of ratio 50 each and 600 free pixels give 600*50/200 = 150 pixels each instead
			// of 300, and the 300 left over goes one pixel at a time to the first view found.
			if (m_HasDataViewVert) totalDepthRatioHorz += 100; //used to fix rounding issue that causes horz data view problems (show area, margins, etc)
			
			int remainderVert = m_DepthPixelsDataViewsVert;
			int remainderHorz = m_DepthPixelsDataViewsHorz;
			
			UpdateInsideLayoutFlags();

			UpdateDataViewDepthPixels(ListVert, totalDepthRatioVert, m_DepthPixelsDataViewsVert, ref remainderVert);
			UpdateDataViewDepthPixels(ListHorz, totalDepthRatioHorz, m_DepthPixelsDataViewsHorz, ref remainderHorz);

			DistributeRemainder(ListVert, remainderVert);
			DistributeRemainder(ListHorz, remainderHorz);

			
			m_VertLeft = Bounds.Left + GetDepthPixels(ListLeft);
			m_VertRight = Bounds.Right - GetDepthPixels(ListRight);

			// With a vertical data view, the top and bottom lists are not laid out, and their
			// items keep the empty bounds set earlier.
			if (m_HasDataViewVert)
			{
				// The top edge of the side stacks is set one pixel above the summed outer depth;
				// the bottom edge gets no such offset.
				m_HorzTop = Bounds.Top + GetOuterDepthTop() - 1;
				m_HorzBottom = Bounds.Bottom - GetOuterDepthBottom();
				UpdateChildrenBoundsWithVertDataView();
			}
			else
			{
				m_HorzTop = Bounds.Top + GetDepthPixels(ListTop);
				m_HorzBottom = Bounds.Bottom - GetDepthPixels(ListBottom);
				UpdateChildrenBoundsWithNoVertDataView();
			}
		}
		

		
	}

}
