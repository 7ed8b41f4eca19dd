/*
 * Holds the screen geometry of one financial point and turns it into graphics commands: positions
 * for low, high, open and close, tick lengths for the open and close level lines, and the line
 * thickness. The geometry is filled either by the constructor from ready points, as for legend
 * markers, or by Calculate from a diagram mapping and the point's values. Both paths end with
 * CalculateInternal, which subclasses implement to derive their shapes from this state and the
 * final transform matrix. So one of those paths must run before CreateGraphicsCommand, whose
 * abstract overloads build the actual drawing commands.
 */
using System;
using DevExpress.XtraCharts;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts.Native {
	public abstract class FinancialSeriesPointLayout : SeriesPointLayout {
		Point low;
		Point high;
		Point open;
		Point close;
		int lineThickness;
		int levelLineLengthOpen;
		int levelLineLengthClose;
		public Point Low {
			get { return low; }
		}
		public Point High {
			get { return high; }
		}
		public Point Open {
			get { return open; }
		}
		public Point Close {
			get { return close; }
		}
		public int LineThickness {
			get { return lineThickness; }
		}
		public int LevelLineLengthOpen {
			get { return levelLineLengthOpen; }
		}
		public int LevelLineLengthClose {
			get { return levelLineLengthClose; }
		}
		/// <summary>
		/// NearCorrection and FarCorrection split the thickness around a centre pixel. For
		/// thickness 5, near is 2 and far is 2, so 2+1+2=5. For thickness 4, near is 2 and far is
		/// 1, so 2+1+1=4.
		/// </summary>
		public int NearCorrection {
			get { return ((lineThickness % 2) == 0 ? lineThickness : lineThickness - 1) / 2; }
		}
		public int FarCorrection {
			get { return (lineThickness % 2) != 0 ? (lineThickness - 1) / 2 : lineThickness / 2 - 1; }
		}
		public FinancialSeriesPointLayout() : base() {
		}
		public FinancialSeriesPointLayout(Matrix transformMatrix, Point low, Point high, Point open, Point close, int lineThickness, int levelLineLength) {
			this.low = low;
			this.high = high;
			this.open = open;
			this.close = close;
			this.lineThickness = lineThickness;
			// Both ticks get the same length here, while Calculate can give the open and close
			// ticks different pixel lengths.
			this.levelLineLengthOpen = levelLineLength;
			this.levelLineLengthClose = levelLineLength;
			CalculateInternal(transformMatrix);
		}
		public void Calculate(XYDiagramMapping diagramMapping, Series series, SeriesPoint seriesPoint, FinancialDrawOptions drawOptions, int lineThickness) {
			XYDiagram diagram = series.Owner.Diagram as XYDiagram;
			// For a non-XY diagram the method returns early and leaves the earlier state
			// unchanged.
			if (diagram == null)
				return;
			double argument = series.PointScale.GetPointArgument(seriesPoint);
			// Values are read by index as low, high, open and close, so the point needs at least
			// four values.
			this.low = (Point)diagramMapping.GetInterimPoint(argument, seriesPoint.Values[0], false);
			this.high = (Point)diagramMapping.GetInterimPoint(argument, seriesPoint.Values[1], false);
			this.open = (Point)diagramMapping.GetInterimPoint(argument, seriesPoint.Values[2], false);
			this.close = (Point)diagramMapping.GetInterimPoint(argument, seriesPoint.Values[3], false);
			// LevelLineLength is in argument units. The argument and the positions LevelLineLength
			// to each side are mapped at value 0, and their X distances, truncated to int, become
			// the tick lengths. For example, with argument 5 at x=200, 4.8 at 190 and 5.2 at 210,
			// both lengths are 10.
			DiagramPoint diagramPointArgument = diagramMapping.GetInterimPoint(argument, 0.0, false);
			DiagramPoint diagramPointLow = diagramMapping.GetInterimPoint(argument - drawOptions.LevelLineLength, 0.0, false);
			DiagramPoint diagramPointHigh = diagramMapping.GetInterimPoint(argument + drawOptions.LevelLineLength, 0.0, false);
			this.levelLineLengthOpen = (int)Math.Abs(diagramPointArgument.X - diagramPointLow.X);
			this.levelLineLengthClose = (int)Math.Abs(diagramPointArgument.X - diagramPointHigh.X);
			// A non-negative lineThickness argument is used as given. A negative value takes the
			// draw options' thickness, plus 2 when the series' hit-test state is not Normal.
			this.lineThickness = lineThickness >= 0 ? lineThickness : (((IHitTest)series).State.Normal ? drawOptions.LineThickness : drawOptions.LineThickness + 2);
			CalculateInternal(XYDiagramMappingHelper.GetTotalMatrix(diagramMapping));
		}
		protected abstract void CalculateInternal(Matrix transformMatrix);
		public GraphicsCommand CreateGraphicsCommand(SeriesViewBase view, Color color, SeriesPoint seriesPoint) {
			GraphicsCommand globalCommand = new ContainerGraphicsCommand();
			GraphicsCommand command = CreateGraphicsCommand(view, color);
			// Wraps the layout's command in a container command.
			globalCommand.AddChildCommand(command);
			return globalCommand;
		}
		public GraphicsCommand CreateGraphicsCommand(SeriesViewBase view, Color color) {
			HitTestState state = null;
			IHitTest seriesOwner = view.Owner as IHitTest;
			// The hit-test state is passed on only when the owning series is in a non-normal
			// state, and is null otherwise.
			if (seriesOwner != null && !seriesOwner.State.Normal)
				state = seriesOwner.State;
			return CreateGraphicsCommand(view, state, color);
		}
		public abstract GraphicsCommand CreateGraphicsCommand(SeriesViewBase view, HitTestState state, Color color);
		public abstract GraphicsCommand CreateShadowGraphicsCommand(FinancialDrawOptions drawOptions, int shadowSize);
	}
}
