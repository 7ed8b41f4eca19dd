/*
 * Declares the native drawing contracts: a gradient painter for two-colour shapes; a graphics
 * surface that runs GraphicsCommand objects, computes matrices and measures text; hit-test and
 * polygon interfaces; and a quality setting. Most drawing goes through GraphicsCommand: painters
 * and polygons create commands, and INativeGraphics.Execute runs them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Compression;
using DevExpress.Data.Utils;
using DevExpress.Utils;
namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// Every member takes color and color2 as the two gradient colours. Only FillPolygon draws
	/// straight onto a Graphics; every other member returns a GraphicsCommand instead.
	/// </summary>
	public interface IGradientPainter {
		void FillPolygon(Graphics gr, IPolygon polygon, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand3D(PlaneRectangle rect, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand3D(PlaneQuad quad, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand(ZPlaneRectangle rect, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand(DiagramPoint[] vertices, ZPlaneRectangle boundRectangle, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand(PointF center, float radius, Color color, Color color2);
		GraphicsCommand CreateGraphicsCommand(PointF center, float majorSemiAxis, float minorSemiAxis, float startAngle, float sweepAngle, float depth, RectangleF gradientBounds, Color color, Color color2);
	}
	/// <summary>
	/// The only named values are 0 and 2; no member is named for 1.
	/// </summary>
	public enum GraphicsQuality {
		Lowest = 0,
		Highest = 2
	}
	public interface IHitTest {
		object Object { get; }
		HitTestState State { get; }
	}
	/// <summary>
	/// This interface extends IDisposable, so whoever holds an instance must dispose it when done.
	/// </summary>
	public interface INativeGraphics : IDisposable {
		GraphicsQuality GraphicsQuality { get; set; }
		void Execute(GraphicsCommand command);
		/// <summary>
		/// These matrix methods return void, so any result is written into the array the caller
		/// passes in, which must already be allocated.
		/// </summary>
		void CalculateTransformationMatrix(GraphicsCommand command, double[] matrix);
		void CalculateMatrices(GraphicsCommand command, double[] matrix, double[] projection);
		void PerformRotation(double[] matrix, double dx, double dy);
		void PerformRotationStandard(double[] matrix, double dx, double dy);
		SizeF MeasureString(string str, NativeFont font);
		SizeF MeasureString(string str, NativeFont font, int width);
		SizeF MeasureString(string str, NativeFont font, StringAlignment alignment, StringAlignment lineAlignment);
	}
}
namespace DevExpress.XtraCharts.Native {
	public delegate void DrawCompleteDelegate();
	public interface IPolygon {
		GraphicsPath GetPath();
		ZPlaneRectangle Rect { get; set; }
		DiagramPoint[] Vertices { get; }
		GraphicsCommand CreateGraphicsCommandForShadow(Shadow shadow, int shadowSize);
		GraphicsCommand CreateGraphicsCommand(FillOptionsBase fillOptions, Color color, Color color2, Color borderColor, int borderThickness);
	}
	public interface IPolygonPainter {
		bool Contains(Polygon polygon);
		GraphicsCommand CreateGraphicsCommand(Polygon polygon);
		Polygon[] GetPolygons(int weight);
	}
}
