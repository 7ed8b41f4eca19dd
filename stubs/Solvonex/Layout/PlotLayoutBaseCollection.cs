// Stand-in for Solvonex's PlotLayoutBaseCollection and its two sorters.
using System.Collections;
using Solvonex.Types;

namespace Solvonex.Classes
{
    public class PlotLayoutBaseCollection : CollectionBase
    {
        public PlotLayoutBaseCollection() : base(null) { AllowEdit = true; }

        public PlotLayoutBase this[int index]
        {
            get { return (PlotLayoutBase)List[index]; }
        }

        public int Add(PlotLayoutBase value)
        {
            return List.Add(value);
        }

        public void Sort(IComparer comparer)
        {
            InnerList.Sort(comparer);
        }
    }

    /// <summary>Ascending dock order (0 = next to the data area).</summary>
    public class PlotLayoutSorterDockOrder : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((PlotLayoutBase)x).DockOrder.CompareTo(((PlotLayoutBase)y).DockOrder);
        }
    }

    /// <summary>
    /// Orders a vertical (top/bottom) or horizontal (left/right) list as the items lie on screen,
    /// from the bottom up or from the left: bottom/left items outermost first, then top/right
    /// items innermost first.
    /// </summary>
    public class PlotLayoutSorterOrientation : IComparer
    {
        public int Compare(object x, object y)
        {
            PlotLayoutBase a = (PlotLayoutBase)x;
            PlotLayoutBase b = (PlotLayoutBase)y;
            bool aFar = a.DockTop || a.DockRight;
            bool bFar = b.DockTop || b.DockRight;
            if (aFar != bFar) return aFar ? 1 : -1;
            if (aFar) return a.DockOrder.CompareTo(b.DockOrder);
            return b.DockOrder.CompareTo(a.DockOrder);
        }
    }
}
