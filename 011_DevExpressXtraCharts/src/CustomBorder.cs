/*
 * Models chart borders: a sealed concrete border, and an abstract rectangular border whose
 * subclasses supply the geometry of each side and of the outer rectangle. RectangularBorder wraps
 * a rectangle and a thickness in a RectangularBorderLayout. It then either turns the layout's four
 * side rectangles into solid-fill drawing commands grouped under one container, or passes the
 * layout to the subclass to get the bordered rectangle. Size calculation places the size at the
 * origin and reuses the rectangle path.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraCharts.Native;
using DevExpress.Data.Browsing;

namespace DevExpress.XtraCharts {
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")] 
	public sealed class CustomBorder : BorderBase {
		/// <summary>
		/// Defaults the color to black when only visibility is given.
		/// </summary>
		internal CustomBorder(ChartElement owner, bool visible) : this(owner, visible, Color.Black) {
		}
		internal CustomBorder(ChartElement owner, bool visible, Color color)  : base(owner, visible, color) {
		}

		/// <summary>
		/// Supplies the blank target for cloning, an ownerless, visible, black border.
		/// </summary>
		protected override ChartElement CreateObjectForClone() {
			return new CustomBorder(null, true);
		}		
		public override int GetHashCode() {
			return base.GetHashCode();
		}		
		public override bool Equals(object obj) {
			CustomBorder border = obj as CustomBorder;
			// Null or any other type gives false before the base comparison runs.
			return border != null && base.Equals(border);
		}
	}

	public abstract class RectangularBorder : BorderBase {
		protected internal abstract ZPlaneRectangle EnlargeTopBorder(ZPlaneRectangle rect);
		protected internal abstract ZPlaneRectangle EnlargeBottomBorder(ZPlaneRectangle rect);
		protected internal abstract ZPlaneRectangle EnlargeLeftBorder(ZPlaneRectangle rect);
		protected internal abstract ZPlaneRectangle EnlargeRightBorder(ZPlaneRectangle rect);
		protected internal abstract ZPlaneRectangle CalcTopBorder(ZPlaneRectangle rect, int actualThickness);
		protected internal abstract ZPlaneRectangle CalcBottomBorder(ZPlaneRectangle rect, int actualThickness);
		protected internal abstract ZPlaneRectangle CalcLeftBorder(ZPlaneRectangle rect, int actualThickness);
		protected internal abstract ZPlaneRectangle CalcRightBorder(ZPlaneRectangle rect, int actualThickness);
		protected internal abstract ZPlaneRectangle ConstructBorderedRect(RectangularBorderLayout borderLayout);

		protected RectangularBorder(ChartElement owner, bool visible, Color color)
			: base(owner, visible, color) {
		}

		/// <summary>
		/// Returns null when the border is hidden, so callers must allow for getting no command.
		/// </summary>
		internal GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, int actualThickness, Color actualColor) {
			if(!Visible)
				return null;
			RectangularBorderLayout borderLayout = new RectangularBorderLayout(this, rect, actualThickness);
			return CreateGraphicsCommand(borderLayout, actualColor);
		}
		/// <summary>
		/// Does not check Visible. It always emits four children in the order top, bottom, left,
		/// right, each filled with actualColor.
		/// </summary>
		internal GraphicsCommand CreateGraphicsCommand(RectangularBorderLayout borderLayout, Color actualColor) {
			GraphicsCommand command = new ContainerGraphicsCommand();
			GraphicsCommand topCommand = new SolidRectangleGraphicsCommand(borderLayout.TopBorder, actualColor);
			GraphicsCommand bottomCommand = new SolidRectangleGraphicsCommand(borderLayout.BottomBorder, actualColor);
			GraphicsCommand leftCommand = new SolidRectangleGraphicsCommand(borderLayout.LeftBorder, actualColor);
			GraphicsCommand rightCommand = new SolidRectangleGraphicsCommand(borderLayout.RightBorder, actualColor);
			command.AddChildCommand(topCommand);
			command.AddChildCommand(bottomCommand);
			command.AddChildCommand(leftCommand);
			command.AddChildCommand(rightCommand);
			return command;
		}
		internal ZPlaneRectangle CalcBorderedRect(ZPlaneRectangle rect) {
			// Uses the border's own ActualThickness, unlike CreateGraphicsCommand, which takes the
			// thickness as an argument.
			RectangularBorderLayout borderLayout = new RectangularBorderLayout(this, rect, ActualThickness);
			return ConstructBorderedRect(borderLayout);
		}
		internal Size CalcBorderedSize(Size size) {
			// For a 100 by 50 size, the rectangle starts at DiagramPoint.Zero with width 100 and
			// height 50. The result is the size of the subclass's bordered rectangle after
			// conversion to Rectangle.
			ZPlaneRectangle rect = new ZPlaneRectangle(DiagramPoint.Zero, size.Width, size.Height);
			return ((Rectangle)CalcBorderedRect(rect)).Size;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public override bool Equals(object obj) {
			RectangularBorder border = obj as RectangularBorder;
			return border != null && base.Equals(obj);
		}
	}
}
