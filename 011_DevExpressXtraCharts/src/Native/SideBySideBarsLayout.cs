/*
 * Places the bars of several bar series side by side at each argument. For every argument value,
 * the repository keeps a SideBySideBarsLayout that lists the bar views with points there, in order
 * of registration. Each view's bar gets a width of BarWidth divided by that count, plus an offset
 * from the argument's center, either proportional (from bar widths and barDistance) or in fixed
 * integer steps. The hashtable of per-argument layouts is stored in the LayoutRepository under a
 * key built from the series and is created on first use. All series should be registered through
 * CalcArgumentHash before any width or offset is read, because each value is cached on first read
 * and is not recomputed when more views join.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
    public class SideBySideBarsLayout {
        /// <summary>
        /// Per-view entry. Count and Index are read from the owning layout each time, so they
        /// reflect the list as it stands when a value is first computed.
        /// </summary>
        public class SideBySideBarLayoutData {
            SideBySideBarsLayout layout; 
            BarSeriesView view;
            double barDistance;
            int barDistanceFixed;

            int Count {
                get { return layout.Count; }
            }
            int Index {
                get { return layout.GetIndex(this); }
            }
            public BarSeriesView View {
                get { return view; }
            }
            public double BarWidth {
                get { return view.BarWidth; }
            }

            public SideBySideBarLayoutData(SideBySideBarsLayout layout, BarSeriesView view, double barDistance, int barDistanceFixed) {
                this.layout = layout;
                this.view = view;
                this.barDistance = barDistance;
                this.barDistanceFixed = barDistanceFixed;
            }

            /// <summary>
            /// Each bar shares the argument's slot with Count minus one other bars, so its drawn
            /// width is its BarWidth divided by Count.
            /// </summary>
            private double CalcActualWidth(double width) {
                return width / Count;
            }
            /// <summary>
            /// With an even count, the bars split into two halves around the center, with half a
            /// barDistance on each side of it. Example: two bars of BarWidth 1 have actual widths
            /// 0.5; index 0 gets -barDistance/2 - 0.25 and index 1 gets barDistance/2 + 0.25, so
            /// the gap between them is barDistance.
            /// </summary>
            private double CalcOffsetForEvenLength()
            {
                int index = this.Index;

                int halfCount = Count / 2;
                double halfBarDistance = barDistance / 2;
                double result = 0.0;
              
                if (index < halfCount) {
                    result -= halfBarDistance;
                    // Steps over each bar lying between this one and the center, each contributing
                    // its actual width plus one gap.
                    for (int i = index + 1; i < halfCount; i++)
                        result -= CalcActualWidth(layout.GetBarWidth(i)) + barDistance;
                    result -= CalcActualWidth(this.BarWidth) / 2;
                }
                else {
                    result += halfBarDistance;
                    for (int i = halfCount; i < index; i++)
                        result += CalcActualWidth(layout.GetBarWidth(i)) + barDistance;
                    result += CalcActualWidth(this.BarWidth) / 2;
                }

                return result;
            }
            /// <summary>
            /// With an odd count, the middle bar sits on the argument with offset 0. Example: three
            /// bars of BarWidth 1 have actual widths 1/3; index 0 gets -(1/6 + barDistance) - 1/6 =
            /// -(1/3 + barDistance), index 1 gets 0, and index 2 gets 1/3 + barDistance.
            /// </summary>
            private double CalcOffsetForOddLength()
            {
                int index = this.Index;

                 int middleIndex = (int)Math.Floor((double)Count / 2);
                double halfMiddleBarWidth = CalcActualWidth(layout.GetBarWidth(middleIndex)) / 2;
                double result = 0.0;
  
                if (index < middleIndex)
                {
                    result -= halfMiddleBarWidth + barDistance;
                    for (int i = index + 1; i < middleIndex; i++)
                        result -= CalcActualWidth(layout.GetBarWidth(i)) + barDistance;
                    result -= CalcActualWidth(this.BarWidth) / 2;
                }
                else if (index > middleIndex)
                {
                    result += halfMiddleBarWidth + barDistance;
                    for (int i = middleIndex + 1; i < index; i++)
                        result += CalcActualWidth(layout.GetBarWidth(i)) + barDistance;
                    result += CalcActualWidth(this.BarWidth) / 2;
                }

                return result;
            }
            private double CalcOffset() {
                if (Count % 2 != 0)
                    return CalcOffsetForOddLength();
                else
                    return CalcOffsetForEvenLength();
            }
     
            /// <summary>
            /// Integer version with a spacing of barDistanceFixed between neighbours. Example with
            /// Count 2 and barDistanceFixed 3: index 0 gets (0-1+1)*3 - 3/2 = -1 and index 1 gets 3
            /// - 1 + 0 = 2. An odd spacing puts the extra unit on the right side because
            /// barDistanceFixed / 2 truncates.
            /// </summary>
            private int CalcFixedOffsetForEvenLength()
            {
                int index = this.Index;

                int halfCount = Count / 2;

                if (index >= halfCount)
                    return barDistanceFixed - barDistanceFixed / 2 + (index - halfCount) * barDistanceFixed;
                else
                    return (index - halfCount + 1) * barDistanceFixed - barDistanceFixed / 2;
            }
            /// <summary>
            /// With an odd count, the offsets are whole multiples of barDistanceFixed around the
            /// middle bar; with spacing f, three bars get -f, 0 and f.
            /// </summary>
            private int CalcFixedOffsetForOddLength() 
            {
                int index = this.Index;
                int barCount = Count;

                int middleIndex = (int)Math.Floor((double)barCount / 2);

                return (index - middleIndex) * barDistanceFixed;
            }
            private int CalcFixedOffset() 
            {
                 if (Count % 2 != 0)
                    return CalcFixedOffsetForOddLength();
                else
                    return CalcFixedOffsetForEvenLength();
            }
        
            /// <summary>
            /// NaN and int.MaxValue mark values not yet computed; once a value is computed, it is
            /// kept for the lifetime of this object.
            /// </summary>
            double displayWidth = double.NaN;
            double displayOffset = double.NaN; 
            int fixedOffset = int.MaxValue; 
                  
            public double GetDisplayWidth() {
                if (double.IsNaN(this.displayWidth))
                    displayWidth = BarWidth / Count;
                return displayWidth;
            }
            public double GetDisplayOffset()
            {
                if (double.IsNaN(this.displayOffset))
                    displayOffset = CalcOffset();
                return displayOffset; 
            }
            public int GetFixedOffset()
            {
                if (this.fixedOffset == int.MaxValue)
                    fixedOffset = CalcFixedOffset();
                return fixedOffset;
            }
        }

        ArrayList layoutDataList = new ArrayList();
                                         
        public int Count {
            get { return layoutDataList.Count; }
        }

        private SideBySideBarLayoutData GetLayoutData(int index) {
            return (SideBySideBarLayoutData) layoutDataList[index];
        }

        private double GetBarWidth(int index) {
            return GetLayoutData(index).BarWidth;
        }
        private double GetDisplayWidth(int index) {
            return GetLayoutData(index).GetDisplayWidth();
        }
        private double GetDisplayOffset(int index) {
            return GetLayoutData(index).GetDisplayOffset();
        }
        private int GetFixedOffset(int index) {
            return GetLayoutData(index).GetFixedOffset();
        }
        /// <summary>
        /// Matches by reference and returns -1 for null or for a view never passed to Update.
        /// </summary>
        private int GetViewIndex(BarSeriesView view) {
             if (view != null)
                for (int i = 0; i < layoutDataList.Count; i++) {
                    if (Object.ReferenceEquals(view, ((SideBySideBarLayoutData)layoutDataList[i]).View)) 
                        return i;
                }
            return -1;
        }
        public int GetIndex(SideBySideBarLayoutData layoutData) {
            return this.layoutDataList.IndexOf(layoutData);
        }
        
        /// <summary>
        /// Null views are ignored, such as a series whose view is not a BarSeriesView after the as
        /// cast in the repository. Views already present are also ignored, so each view appears
        /// once and its index is its registration order.
        /// </summary>
        public void Update(BarSeriesView view, double barDistance, int barDistanceFixed) {
            if (view == null)
                return;
            int viewIndex = GetViewIndex(view);
            if (viewIndex != -1)
                return;
            this.layoutDataList.Add(new SideBySideBarLayoutData(this, view, barDistance, barDistanceFixed));
        }

        /// <summary>
        /// The view must have been registered through Update; otherwise -1 reaches the ArrayList
        /// indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public double GetDisplayWidth(BarSeriesView view) {
            int viewIndex = GetViewIndex(view);
            return GetDisplayWidth(viewIndex);
        }
        public double GetDisplayOffset(BarSeriesView view) {
            int viewIndex = GetViewIndex(view);
            return GetDisplayOffset(viewIndex);
        }
        public int GetFixedOffset(BarSeriesView view) {
            int viewIndex = GetViewIndex(view);
            return GetFixedOffset(viewIndex);
        }
    }

    public class SideBySideBarsLayoutHashtable
    {
        Hashtable hash = new Hashtable();

        /// <summary>
        /// Get-or-create: the first read for an argument adds an empty layout, so this indexer
        /// never returns null. Keys are boxed doubles, which Hashtable compares by value.
        /// </summary>
        public SideBySideBarsLayout this[double argument]
        {
            get 
            {
                if (!hash.Contains(argument)) {
                    SideBySideBarsLayout newLayout = new SideBySideBarsLayout();
                    hash.Add(argument, newLayout);
                    return newLayout;
                }
                else
                    return (SideBySideBarsLayout) hash[argument];
            }
        }

        public void Clear() {
            hash.Clear();
        }
    }

    public class SideBySideBarsLayoutRepository {       
        /// <summary>
        /// Registers the series' bar view in the layout of each argument where the series has an
        /// actual point, so an argument's bar count covers only the series that have a point there.
        /// </summary>
        static void CalcArgumentHash(Series series, double barDistance, int barDistanceFixed, SideBySideBarsLayoutHashtable layoutHash) {
            if (layoutHash == null)
                return;
            double argument;
            foreach (SeriesPoint point in series.ActualPoints) {
                argument = series.PointScale.GetPointArgument(point);
                layoutHash[argument].Update(series.View as BarSeriesView, barDistance, barDistanceFixed);
            }
        }
        /// <summary>
        /// Returns the hashtable stored for the key, or creates and registers an empty one when
        /// none of this type is stored.
        /// </summary>
        static SideBySideBarsLayoutHashtable GetHashtable(SeriesViewLayoutKey key) {
            LayoutRepository repository = key.LayoutRepository;
            SideBySideBarsLayoutHashtable hash = repository.GetHashedObject(key) as SideBySideBarsLayoutHashtable;
            if (hash != null)
                return hash;
            hash = new SideBySideBarsLayoutHashtable();
            repository.RegisterHashedObject(key, hash);
            return hash;
        }
        public static SideBySideBarsLayoutHashtable GetHashtable(Series series)  {
            SeriesViewLayoutKey key = LayoutRepository.CreateKey(series);
            return GetHashtable(key);
        }
        /// <summary>
        /// Unlike GetHashtable, this never creates a table; it only empties an existing one, so the
        /// next CalcArgumentHash rebuilds the layouts from scratch.
        /// </summary>
        public static void ClearHashtable(Series series) {
            SeriesViewLayoutKey key = LayoutRepository.CreateKey(series);
            SideBySideBarsLayoutHashtable hash = key.LayoutRepository.GetHashedObject(key) as SideBySideBarsLayoutHashtable;
            if (hash != null)
                hash.Clear();
        }

        /// <summary>
        /// The fixed distance is stored one larger than passed. A value of 1 becomes 2, which gives
        /// two bars fixed offsets of -1 and +1.
        /// </summary>
        public static void CalcArgumentHash(Series series, double barDistance, int barDistanceFixed) {
            CalcArgumentHash(series, barDistance, barDistanceFixed + 1, GetHashtable(series));
        }
    }
}
