/*
 * Key that combines a view type with X and Y axis references, so lookups in LayoutRepository match
 * on all three.
 */
namespace DevExpress.XtraCharts.Native {
	public class SeriesViewLayoutKey {
		ViewType viewType;
		AxisXBase axisX;
		AxisYBase axisY;
		/// <summary>
		/// Reaches the repository through the X axis's diagram and its chart.
		/// </summary>
		public LayoutRepository LayoutRepository { get { return axisX.Diagram.Chart.LayoutRepository; } }
		public SeriesViewLayoutKey(ViewType viewType, AxisXBase axisX, AxisYBase axisY) {
			this.viewType = viewType;
			this.axisX = axisX;
			this.axisY = axisY;
        }
        /// <summary>
        /// Equals and GetHashCode use the same three fields, as hashtable lookup requires.
        /// </summary>
        public override bool Equals(object obj) {
            SeriesViewLayoutKey key = obj as SeriesViewLayoutKey;
            return key != null && viewType == key.viewType && axisX == key.axisX && axisY == key.axisY;
        }
		public override int GetHashCode() {
            return (int)viewType ^ axisX.GetHashCode() ^ axisY.GetHashCode();
        }
	}
}
