// Runs the XtraCharts fragment (011) on a few series built in a chart stand-in and prints what it
// computes: grid spacing, stacked and full-stacked values, pie shares, side-by-side bar offsets and
// the axis ranges; draws graphics commands and gradient painters into a PNG; with --form it opens
// the task-link editor form on a point.
// Usage: mono XtraChartsExample.exe [range pixels factor] [--png file] [--form]
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Design;
using DevExpress.XtraCharts.Native;

namespace XtraChartsExample {
	static class Program {
		/// <summary>
		/// Both argument parsing and Format use the invariant culture, so "0.5" reads and prints
		/// the same on every locale.
		/// </summary>
		static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		[STAThread]
		static int Main(string[] args) {
			double range = 100, pixels = 500, factor = 50;
			string png = "xtracharts-example.png";
			bool form = false;
			// n counts only plain numbers: the first sets range, the second pixels, and every
			// further one overwrites factor, so "200 400" gives range 200, pixels 400 and keeps
			// factor 50. "--png" consumes the next argument; as the last argument it indexes past
			// the array and throws, and a non-number makes double.Parse throw.
			for(int i = 0, n = 0; i < args.Length; i++) {
				if(args[i] == "--form")
					form = true;
				else if(args[i] == "--png")
					png = args[++i];
				else {
					double value = double.Parse(args[i], Invariant);
					if(n == 0) range = value; else if(n == 1) pixels = value; else factor = value;
					n++;
				}
			}
			// The sections run in this fixed order, so the form, when asked for, opens only after
			// the PNG is written.
			GridSpacing(range, pixels, factor);
			Stacking();
			PieShares();
			SideBySide();
			Draw(png);
			if(form)
				OpenForm();
			return 0;
		}

		/// <summary>
		/// Each section builds its own chart, so series from one section never take part in
		/// another's calculation.
		/// </summary>
		static Chart CreateChart() {
			Chart chart = new Chart(null);
			XYDiagram diagram = new XYDiagram(chart);
			diagram.AxisX.ScaleType = ScaleType.Numerical;
			chart.Diagram = diagram;
			return chart;
		}
		/// <summary>
		/// Points get the arguments 1, 2, 3 in the order of values, so 3, 4, -2 give (1, 3), (2,
		/// 4), (3, -2); these are the argument keys the stacking code indexes by. OpenForm calls
		/// this with no values to get an empty series.
		/// </summary>
		static Series AddSeries(Chart chart, string name, SeriesViewBase view, params double[] values) {
			Series series = new Series(name, view);
			series.ArgumentScaleType = ScaleType.Numerical;
			for(int i = 0; i < values.Length; i++)
				series.Points.Add(new SeriesPoint(i + 1, values[i]));
			chart.AddSeries(series);
			return series;
		}
		static string Format(double value) {
			return value.ToString("0.###", Invariant);
		}

		static void GridSpacing(double range, double pixels, double factor) {
			Console.WriteLine("Grid spacing (GridSpacingCalculator)");
			Console.WriteLine("  range {0} on {1} px, at least {2} px apart: every {3}", Format(range), Format(pixels), Format(factor),
				Format(new GridSpacingCalculator(range, pixels, factor).Calculate()));
			// A second, fixed case printed next to the chosen one for comparison.
			Console.WriteLine("  range 7 on 300 px, at least 30 px apart: every {0}", Format(new GridSpacingCalculator(7, 300, 30).Calculate()));
		}

		static void Stacking() {
			Chart chart = CreateChart();
			Series[] series = new Series[] {
				AddSeries(chart, "A", new StackedBarSeriesView(), 3, 4, -2),
				AddSeries(chart, "B", new StackedBarSeriesView(), 2, -1, -5) };
			Console.WriteLine("Stacked values (StackedAlgorithm / ValueSummary), arguments 1..3");
			StackedAlgorithm.ClearSummaryHash(series);
			foreach(Series item in series) {
				StackedAlgorithm algorithm = new StackedAlgorithm(true);
				algorithm.CalculateInteractionForIndividualSeries(item);
				Console.Write("  {0}:", item.Name);
				// For each argument the range from ZeroValue to Value is printed, one per series,
				// with a new StackedAlgorithm created for each series.
				for(int argument = 1; argument <= 3; argument++)
					Console.Write("  {0}..{1}", Format(algorithm[argument].ZeroValue), Format(algorithm[argument].Value));
				Console.WriteLine();
			}

			Chart fullChart = CreateChart();
			Series[] full = new Series[] {
				AddSeries(fullChart, "C", new FullStackedBarSeriesView(), 30, 5),
				AddSeries(fullChart, "D", new FullStackedBarSeriesView(), 10, 15) };
			Console.WriteLine("Full-stacked shares (FullStackedAlgorithm / ValueAccumulator), arguments 1..2");
			StackedAlgorithm.ClearSummaryHash(full);
			FullStackedAlgorithm fullAlgorithm = new FullStackedAlgorithm();
			// CalcAccumulator sees both series before any per-series call, so at argument 1 the
			// values 30 and 10 are read against each other, as are 5 and 15 at argument 2.
			fullAlgorithm.CalcAccumulator(full);
			foreach(Series item in full) {
				fullAlgorithm.CalculateInteractionForIndividualSeries(item);
				Console.Write("  {0}:", item.Name);
				foreach(SeriesPoint point in item.Points)
					Console.Write("  {0} -> {1}", Format(point.Values[0]), Format(fullAlgorithm.GetPercentValue(item, point)));
				Console.WriteLine();
			}

			// The axis ranges are taken from the first chart's series A and B, after its
			// interactions are calculated.
			chart.CalculateInteractions();
			Console.WriteLine("Axis ranges of the stacked chart (AxisXRange / AxisYRange, padded by CorrectRange)");
			XYDiagram diagram = (XYDiagram)chart.Diagram;
			diagram.AxisX.Range.UpdateRange(series);
			diagram.AxisY.Range.UpdateRange(series);
			Console.WriteLine("  X: {0} .. {1}   Y: {2} .. {3}", Format(diagram.AxisX.Range.MinInternal), Format(diagram.AxisX.Range.MaxInternal),
				Format(diagram.AxisY.Range.MinInternal), Format(diagram.AxisY.Range.MaxInternal));
		}

		static void PieShares() {
			Chart chart = CreateChart();
			Series series = AddSeries(chart, "Pie", new PieSeriesView(), 2, -1, 6);
			NormalizedValuesCalculator calculator = new NormalizedValuesCalculator(series.Points);
			Console.WriteLine("Pie shares (NormalizedValuesCalculator) of 2, -1, 6");
			foreach(SeriesPoint point in series.Points)
				Console.Write("  {0}", Format(calculator.CaclulateNormalizedValue(point)));
			Console.WriteLine();
		}

		static void SideBySide() {
			Chart chart = CreateChart();
			Series[] series = new Series[4];
			for(int i = 0; i < series.Length; i++) {
				SideBySideBarSeriesView view = new SideBySideBarSeriesView();
				// Four series with bar width 0.8; series i has the values 1+i and 2+i at arguments
				// 1 and 2.
				view.BarWidth = 0.8;
				series[i] = AddSeries(chart, "Bar" + i, view, 1 + i, 2 + i);
			}
			foreach(Series item in series)
				SideBySideBarsLayoutRepository.CalcArgumentHash(item, 0.02, 0);
			SideBySideBarsLayout layout = SideBySideBarsLayoutRepository.GetHashtable(series[0])[1];
			Console.WriteLine("Side-by-side bars (SideBySideBarsLayout), 4 bars of width 0.8, distance 0.02");
			foreach(Series item in series)
				Console.Write("  {0}: width {1} offset {2}", item.Name, Format(layout.GetDisplayWidth((BarSeriesView)item.View)),
					Format(layout.GetDisplayOffset((BarSeriesView)item.View)));
			Console.WriteLine();
		}

		static void Draw(string png) {
			// The seven rectangles are 90 by 90 at x = 10 + (i % 4) * 100 and y = 10 + (i / 4) *
			// 100, so i = 5 lands at (110, 110); the polygon gradient at (355, 155) fills the free
			// spot in the second row.
			using(Bitmap bitmap = new Bitmap(420, 300))
			using(Graphics gr = Graphics.FromImage(bitmap)) {
				gr.Clear(Color.White);
				GraphicsCommand root = new ContainerGraphicsCommand();
				// Each name goes through Enum.Parse, which throws on a name that
				// RectangleGradientMode lacks.
				string[] names = { "BottomLeftToTopRight", "BottomRightToTopLeft", "TopRightToBottomLeft", "FromCenterHorizontal", "ToCenterHorizontal", "FromCenterVertical", "ToCenterVertical" };
				for(int i = 0; i < names.Length; i++) {
					IGradientPainter painter = GradientPainters.Get((RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), names[i]));
					root.AddChildCommand(painter.CreateGraphicsCommand(new ZPlaneRectangle(new DiagramPoint(10 + (i % 4) * 100, 10 + (i / 4) * 100), 90, 90), Color.Navy, Color.Gold));
				}
				root.AddChildCommand(GradientPainters.Get(PolygonGradientMode.FromCenter).CreateGraphicsCommand(new PointF(355, 155), 45, Color.Navy, Color.Gold));
				// With the rectangle at (10, 210), 200 wide and 45 high, the circles of radius 40
				// centred at y = 250 reach down to y = 290, so only their parts above y = 255 fall
				// inside it.
				GraphicsCommand clip = new ClippingGraphicsCommand(new ZPlaneRectangle(new DiagramPoint(10, 210), 200, 45));
				GraphicsCommand smooth = new SimpleAntialiasingGraphicsCommand();
				smooth.AddChildCommand(new SolidCircleGraphicsCommand(new PointF(60, 250), 40, Color.IndianRed));
				smooth.AddChildCommand(new HatchedCircleGraphicsCommand(new PointF(160, 250), 40, HatchStyle.DiagonalCross, Color.DarkGreen, Color.White));
				clip.AddChildCommand(smooth);
				root.AddChildCommand(clip);
				root.AddChildCommand(new BoundedCircleGraphicsCommand(new PointF(260, 255), 35, Color.Black, 2));
				root.AddChildCommand(new BoundedEllipseGraphicsCommand(new PointF(360, 255), 50, 25, Color.DarkBlue, 2));
				// Execute runs the children in the order they were added, which makes later
				// commands paint over earlier ones; the commands are disposed before the bitmap is
				// saved.
				root.Execute(gr);
				root.Dispose();
				bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			}
			Console.WriteLine("Graphics commands and gradient painters drawn into {0}", png);
		}

		static void OpenForm() {
			Chart chart = CreateChart();
			// The series starts empty and switches to qualitative arguments, so the points can
			// carry the names "Task 1" to "Task 4" with the two values i and i + 2.
			Series series = AddSeries(chart, "Tasks", new OverlappedGanttSeriesView());
			series.ArgumentScaleType = ScaleType.Qualitative;
			for(int i = 0; i < 4; i++)
				series.Points.Add(new SeriesPoint("Task " + (i + 1), (double)i, (double)(i + 2)));
			// The first point gets one link to the third before the form opens; the count printed
			// after ShowDialog shows any links added or removed in the form.
			series.Points[0].Relations.Add(new TaskLink(series.Points[2]));
			Application.EnableVisualStyles();
			using(TaskLinkCollectionEditorForm form = new TaskLinkCollectionEditorForm(series.Points[0].Relations))
				form.ShowDialog();
			Console.WriteLine("Task links of {0}: {1}", series.Points[0].Argument, series.Points[0].Relations.Count);
		}
	}
}
