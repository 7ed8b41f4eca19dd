/*
 * Provides the shared base for argument axes on an XY diagram. It supplies X-specific tickmarks,
 * title and range objects. It lays out vertically when the diagram is rotated.
 */
namespace DevExpress.XtraCharts {
	public abstract class AxisXBase : Axis {
		protected internal override int DefaultMinorCount { get { return 4; } }
		protected internal override bool IsValuesAxis { get { return false;} } 
		protected internal override bool Vertical { get { return ((XYDiagram)Diagram).Rotated; } }
		protected override double GridSpacingFactor { get {return 50.0;} }
	
		protected AxisXBase(string name, XYDiagram diagram): base(name, diagram) { 
		}
		
		protected override Tickmarks CreateTickmarks() {
			return new TickmarksX(this);
		}
		protected override AxisTitle CreateAxisTitle() {
			return new AxisTitleX(this);
		}
		protected override AxisRange CreateAxisRange() {
			return new AxisXRange(this);
		}
	}
}
