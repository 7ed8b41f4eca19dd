/*
 * Defines the primary X and Y axes of an XY diagram, a shared base for value (Y) axes, and a Gantt
 * X axis. Each type supplies its defaults through overrides (alignment, reverse order, minor
 * count, grid spacing factor). Factory overrides create the grid lines, tickmarks, title and range
 * that fit each orientation, so the base axis builds the right parts for X or Y. Cloning goes
 * through CreateObjectForClone, which returns a new instance with a null diagram.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	#region AxisX
    [DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
    public class AxisX : AxisXBase {
        /// <summary>
        /// Set once, when the type is initialized, so every primary X axis gets the localized name
        /// from the culture active at that moment.
        /// </summary>
        internal static readonly string DefaultName = ChartLocalizer.GetString(ChartStringId.PrimaryAxisXName);

        /// <summary>
        /// Name is re-declared only to hide it from the property grid, from IntelliSense and from
        /// designer code serialization; get and set pass straight to the base.
        /// </summary>
        [NonTestableProperty]
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Name {
            get { return base.Name; }
            set { base.Name = value; }
        }

		protected override AxisAlignment DefaultAlignment {
			get { return AxisAlignment.Near; }
		}

		#region Service methods
		protected override ChartElement CreateObjectForClone() {
			// The clone is created with a null diagram, so it is not attached to any diagram.
			return new AxisX(null);
		}
		#endregion

		/// <summary>
		/// Primary axes are created by the library with their diagram and always get the localized
		/// default name.
		/// </summary>
		protected internal AxisX(XYDiagram diagram) : base(DefaultName, diagram) {
		}
		[Obsolete("This method is obsolete now. Use the axis elements' AxisValue properties instead."), EditorBrowsable(EditorBrowsableState.Never)]
		public double GetScaleInternalValue(DateTime dateTimeValue) {
			// Only a DateTime-scale axis converts a DateTime to its internal numeric value; any
			// other scale type throws InvalidScaleTypeException before CalculateInternalValue
			// runs.
			if(ScaleType != ScaleType.DateTime)
				throw new InvalidScaleTypeException(ChartLocalizer.GetString(ChartStringId.MsgInvalidScaleType));
			return CalculateInternalValue(dateTimeValue);
		}
		[Obsolete("This method is obsolete now. Use the axis elements' AxisValue properties instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public double GetScaleInternalValue(string qualitativeValue) {
			// Same guard for qualitative values: only a Qualitative-scale axis accepts a string,
			// and other scale types throw.
			if(ScaleType != ScaleType.Qualitative)
				throw new InvalidScaleTypeException(ChartLocalizer.GetString(ChartStringId.MsgInvalidScaleType));
			return CalculateInternalValue(qualitativeValue);
		}
		protected override GridLines CreateGridLines() {
			return new GridLinesX(this);
		}
	}
	#endregion

	#region AxisYBase
	public abstract class AxisYBase : Axis {
		/// <summary>
		/// Value axes default to a minor count of 2.
		/// </summary>
		protected internal override int DefaultMinorCount { get { return 2; } }
		protected internal override bool IsValuesAxis { get { return true; } }
		/// <summary>
		/// A Y axis is vertical unless the diagram is rotated, in which case it lies horizontally;
		/// the cast requires the owning diagram to be an XYDiagram.
		/// </summary>
		protected internal override bool Vertical { get { return !((XYDiagram)Diagram).Rotated; } }
		protected override double GridSpacingFactor { get { return 30.0; } }

		protected AxisYBase(string name, XYDiagram diagram)
			: base(name, diagram) {
		}
		/// <summary>
		/// The three factories below give every Y-type axis its Y-specific tickmarks, title and
		/// range, matching the X parts built elsewhere in the hierarchy.
		/// </summary>
		protected override Tickmarks CreateTickmarks() {
			return new TickmarksY(this);
		}
		protected override AxisTitle CreateAxisTitle() {
			return new AxisTitleY(this);
		}
		protected override AxisRange CreateAxisRange() {
			return new AxisYRange(this);
		}
	}
	#endregion

	#region AxisY
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
    public sealed class AxisY : AxisYBase {
        /// <summary>
        /// Set once, when the type is initialized, from the localized primary Y axis name.
        /// </summary>
        internal static readonly string DefaultName = ChartLocalizer.GetString(ChartStringId.PrimaryAxisYName);

        /// <summary>
        /// Hidden from the property grid, IntelliSense and serialization in the same way as
        /// AxisX.Name.
        /// </summary>
        [NonTestableProperty]
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Name {
            get { return base.Name; }
            set { base.Name = value; }
        }

		protected override AxisAlignment DefaultAlignment {
			get { return AxisAlignment.Near; }
		}

		#region Service methods
		protected override ChartElement CreateObjectForClone() {
			// The clone starts with a null diagram.
			return new AxisY(null);
		}
		#endregion

		internal AxisY(XYDiagram diagram) : base(DefaultName, diagram) {
		}
		protected override GridLines CreateGridLines() {
			return new GridLinesY(this);
		}
	}
	#endregion

	#region GanttAxisX
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class GanttAxisX : AxisX {
		/// <summary>
		/// Gantt X axes default to reversed order.
		/// </summary>
		protected override bool DefaultReverse { get { return true; } }
		protected override ChartElement CreateObjectForClone() {
			return new GanttAxisX(null);
		}
		/// <summary>
		/// Accepts only a GanttDiagram, which the AxisX constructor takes as its XYDiagram.
		/// </summary>
		internal GanttAxisX(GanttDiagram diagram) : base(diagram) {
		}
	}
	#endregion
}
