/*
 * Base for series labels joined to their point by a connector line. It holds the line's
 * visibility, length (0 to 999, default 10), color and style, and builds the graphics commands
 * that draw the connector. The setters call Changing before and Changed after a real change and
 * ignore equal values. Static helpers turn a connector angle into the top-left corner of the
 * label's text box by quadrant. CalcEndPoint and CalcMaxBoundSize both use the line length, so the
 * label's bounds leave room for the connector.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	public abstract class ConnectorSeriesLabel : SimpleSeriesLabel {
		/// <summary>
		/// The default of 10 must match the check in ShouldSerializeLineLength.
		/// </summary>
		int lineLength = 10;
		bool lineVisible = true;
		/// <summary>
		/// Color.Empty means automatic: CreateConnectorGraphicsCommand then derives the line color
		/// from the color passed to it.
		/// </summary>
		Color lineColor = Color.Empty;
		LineStyle lineStyle;
		
		[
		RefreshProperties(RefreshProperties.Repaint),
		Category("Appearance"),
		Description("Gets or sets a value which specifies whether the connection lines of series labels are visible.")
		]
		public bool LineVisible {
			get { return lineVisible; }
			set {
				if(value != lineVisible) {
					Changing();
					lineVisible = value;
					Changed();
				}
			}
		}
		
		[
		RefreshProperties(RefreshProperties.Repaint),
		Category("Behavior"),
		Description("Gets or sets the length of series labels' connection lines.")
		]
		public int LineLength {
			get { return lineLength; }
			set {
				if(value != lineLength) {
					// Accepts 0 through 999. Any other value throws before Changing is called, so
					// nothing is reported as changed.
					if (value < 0 || value >= 1000)
						throw new ArgumentException(
							ChartLocalizer.GetString(ChartStringId.MsgIncorrectSeriesLabelLineLength));
					Changing();
					lineLength = value;
					Changed();
				}
			}
		}

		[
		Category("Appearance"),
		RefreshProperties(RefreshProperties.Repaint),
		Description("Gets or sets the color of series labels' connection lines.")
		]
		public Color LineColor {
			get { return lineColor; }
			set {
				if(value != lineColor) {
					Changing();
					lineColor = value;
					Changed();
				}
			}
		}
		[
		Category("Appearance"),
		Description("Gets the style settings for the connection lines of series labels."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter)),
		System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)
		]
		public LineStyle LineStyle { get { return lineStyle; } }

		/// <summary>
		/// Reports the sign of the angle's cosine and sine as compared with zero by
		/// MathUtils.CompareDoubles; the angle is in radians.
		/// </summary>
		internal static void CalcAngleQuadrant(double angle, out int cosSign, out int sinSign) {
			cosSign = MathUtils.CompareDoubles(Math.Cos(angle), 0);
			sinSign = MathUtils.CompareDoubles(Math.Sin(angle), 0);
		}

		/// <summary>
		/// Moves startPoint, the end of the connector, to the text box's top-left so the box lies
		/// beyond it: right for a positive cosine, left for a negative one, centered when it is
		/// zero; above for a positive sine, below for a negative one. Example: angle 0, size 40x20,
		/// border 1, start (100,50) gives X 101 and Y 50 - 10 = 40.
		/// </summary>
		internal static PointF CalcBorderLeftTopPointForTangentDrawing(PointF startPoint, SizeF textSize, double angle, int borderThickness) {
			int cosSign, sinSign;
			CalcAngleQuadrant(angle, out cosSign, out sinSign);
			if (cosSign > 0)
				startPoint.X += borderThickness;
			else
				if (cosSign < 0)
					startPoint.X -= textSize.Width - 1 + borderThickness;
				else
					startPoint.X -= textSize.Width / 2;
			if (sinSign > 0)
				startPoint.Y -= textSize.Height - 1 + borderThickness;
			else
				if (sinSign < 0)
					startPoint.Y += borderThickness;
				else
					startPoint.Y -= textSize.Height / 2;
			return startPoint;
		}

		internal static PointF CalcBorderLeftTopPointForBrokenLine(PointF point, SizeF textSize, double angle, int borderThickness) {
			int cosSign, sinSign;
			CalcAngleQuadrant(angle, out cosSign, out sinSign);
			// The angle is snapped to 0 or π by the side of its cosine, so only the horizontal
			// side of the original angle affects placement.
			angle = cosSign >= 0 ? 0 : Math.PI;
			return CalcBorderLeftTopPointForTangentDrawing(point, textSize, angle, borderThickness);
		}

		protected ConnectorSeriesLabel() {
			// Each label owns its LineStyle; Assign copies values into it rather than replacing
			// it.
			lineStyle = new LineStyle(this, 1, false);
		}

		bool ShouldSerializeLineColor() { return !lineColor.IsEmpty; }
		bool ShouldSerializeLineVisible() { return !lineVisible; }
		bool ShouldSerializeLineLength() { return lineLength != 10; }

		/// <summary>
		/// The label is serialized if the base needs it or any connector setting differs from its
		/// default.
		/// </summary>
		protected internal override bool ShouldSerialize() {
			return base.ShouldSerialize() || ShouldSerializeLineColor() ||
				ShouldSerializeLineVisible() || ShouldSerializeLineLength() || lineStyle.ShouldSerialize();
		}

		void ResetLineColor() { LineColor = Color.Empty; }

		/// <summary>
		/// True for whole multiples of 90 degrees: π gives v = 2 and true, π/4 gives 0.5 and false.
		/// </summary>
		bool IsAngleNormal(double angle) {
			double v = Math.Abs(angle) / (Math.PI / 2);
			return MathUtils.CompareDoubles(v, Math.Round(v)) == 0;
		}

		/// <summary>
		/// The angle is in radians, and Y is subtracted so a positive sine moves up, matching the
		/// placement helpers. Example: angle π/2 with length 10 from (0,0) ends near (0,-10); Z is
		/// kept.
		/// </summary>
		internal DiagramPoint CalcEndPoint(float angle, DiagramPoint startPoint) {
			return new DiagramPoint(startPoint.X + Math.Cos(angle) * LineLength, startPoint.Y - Math.Sin(angle) * LineLength, startPoint.Z);
		}

		/// <summary>
		/// Both dimensions grow by the line length because the connector may run horizontally or
		/// vertically.
		/// </summary>
		protected internal override SizeF CalcMaxBoundSize(SeriesLabelViewData viewData) {
			SizeF result = base.CalcMaxBoundSize(viewData);
			result.Width += lineLength;
			result.Height += lineLength;
			return result;
		}

		protected internal override GraphicsCommand CreateConnectorGraphicsCommand(SeriesLabelViewData viewData, Color color) {
			ConnectorSeriesLabelViewData connectorViewData = viewData as ConnectorSeriesLabelViewData;
			// No command is built when the view data is not connector data or its connector is
			// hidden.
			if (connectorViewData == null || !connectorViewData.ConnectorVisible)
				return null;
			Color lineColor = LineColor.IsEmpty ? CalcLabelAutomaticColor(color) : LineColor;
			GraphicsCommand containerCommand = new ContainerGraphicsCommand();
			GraphicsCommand linesContainerCommand;
			// Horizontal and vertical connectors draw straight into the outer container; slanted
			// ones go under an antialiasing command.
			if (IsAngleNormal(MathUtils.Degree2Radian(MathUtils.NormalizeDegree(connectorViewData.Angle)))) {
				linesContainerCommand = containerCommand;
			}
			else {
				linesContainerCommand = new LineAntialiasingGraphicsCommand();
				containerCommand.AddChildCommand(linesContainerCommand);
			}
			// A MiddlePoint of zero means one straight segment. Otherwise a broken line runs start
			// to middle to finish, and only its first segment is added under the antialiasing
			// command. All points are rounded first.
			if (connectorViewData.MiddlePoint == DiagramPoint.Zero) {
				linesContainerCommand.AddChildCommand(LineStyle.CreateGraphicsCommand(DiagramPoint.Round(connectorViewData.StartPoint),
					DiagramPoint.Round(connectorViewData.FinishPoint), new DiagramPoint(0, 0, 1), lineColor, LineCap.Round, LineCap.Round));
			} else {
				linesContainerCommand.AddChildCommand(LineStyle.CreateGraphicsCommand(DiagramPoint.Round(connectorViewData.StartPoint),
					DiagramPoint.Round(connectorViewData.MiddlePoint), new DiagramPoint(0, 0, 1), lineColor, LineCap.Round, LineCap.Round));
				containerCommand.AddChildCommand(LineStyle.CreateGraphicsCommand(DiagramPoint.Round(connectorViewData.MiddlePoint),
					DiagramPoint.Round(connectorViewData.FinishPoint), new DiagramPoint(0, 0, 1), lineColor, LineCap.Round, LineCap.Round));
			}
			return containerCommand;
		}

		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			ConnectorSeriesLabel label = obj as ConnectorSeriesLabel;
			if (label == null)
				return;
			// Fields are copied directly, bypassing the setters, so no Changing or Changed calls
			// and no range check happen here.
			lineLength = label.lineLength;
			lineVisible = label.lineVisible;
			lineColor = label.lineColor;
			lineStyle.Assign(label.lineStyle);
		}
	}
}
