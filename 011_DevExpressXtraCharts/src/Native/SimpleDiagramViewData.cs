/*
 * Holds the computed view data for simple diagrams and their series. SeriesViewData builds
 * everything in its constructor: series draw options, the series custom-draw event, one
 * SeriesPointViewData per display point, then each point's custom-draw event. The series also
 * serves as its own legend item, or hands out its points as legend items, and it gathers the
 * points' label and connector commands into container commands. SimpleDiagramSeriesViewData adds a
 * layout that CalculateLayout fills in later, and its draw-command methods return null until that
 * layout exists. The 2D and 3D diagram view data map legends against their own bounds.
 */
using System;
using System.Drawing;

namespace DevExpress.XtraCharts.Native {
	public class SimpleDiagramViewData : DiagramViewData {
		/// <summary>
		/// Legend placement is mapped against the whole diagram bounds.
		/// </summary>
		public override Rectangle MappingBoundsForLegend { get { return Bounds; } }

		public SimpleDiagramViewData(Rectangle bounds)
			: base(bounds) {
		}
	}

	/// <summary>
	/// Per-series drawing plan inside a simple diagram. It keeps the owning series view data and
	/// the float bounds it occupies, and subclasses must supply the main and shadow commands.
	/// </summary>
	public abstract class SimpleDiagramSeriesLayout {
		SimpleDiagramSeriesViewData seriesViewData;
		RectangleF bounds;

		protected SimpleDiagramSeriesViewData SeriesViewData { get { return seriesViewData; } }
		public RectangleF Bounds { get { return bounds; } }

		public SimpleDiagramSeriesLayout(SimpleDiagramSeriesViewData seriesViewData, RectangleF bounds) {
			this.seriesViewData = seriesViewData;
			this.bounds = bounds;
		}

		public abstract GraphicsCommand CreateGraphicsCommand();
		public abstract GraphicsCommand CreateShadowGraphicsCommand();
		/// <summary>
		/// The default returns null. Subclasses override this to supply an exclamation command.
		/// </summary>
		public virtual GraphicsCommand CreateExclamationGraphicsCommand() {
			return null;
		}
	}
	public abstract class SeriesViewData : ILegendItem {
        SeriesViewBase view;
        DrawOptions drawOptions;
        SeriesPointViewData[] seriesPointsViewData;

        #region Public properties
        protected internal SeriesViewBase View { get { return view; } }
        public DrawOptions DrawOptions { get { return drawOptions; } }
        public SeriesPointViewData[] SeriesPointsViewData { get { return seriesPointsViewData; } set { seriesPointsViewData = value; } }
        #endregion

        /// <summary>
        /// Calculate runs here, so draw options and point data are ready as soon as the object is
        /// constructed.
        /// </summary>
        public SeriesViewData(SeriesViewBase view) {
            this.view = view;
            Calculate();
        }

		string ILegendItem.Text { get { return View.Series.ActualLegendText; } }

		/// <summary>
		/// The legend marker passes the series-level options as both option arguments.
		/// </summary>
		GraphicsCommand ILegendItem.CreateGraphicsCommand(Rectangle bounds) {
			return View.Series.CreateLegendItemGraphicsCommand(bounds, this.DrawOptions, this.DrawOptions, null);
		}

        #region Methods
        /// <summary>
        /// This event is raised before any point data exist, so handlers only see the series-level
        /// options.
        /// </summary>
        void RaiseCustomDrawSeries() {
            CustomDrawSeriesEventArgs eventArgs = new CustomDrawSeriesEventArgs(View.Series, drawOptions);
            View.Chart.Container.OnCustomDrawSeries(eventArgs);
        }
        void RaiseCustomDrawSeriesPoint() {
            for (int i = 0; i < seriesPointsViewData.Length; i++)
                seriesPointsViewData[i].RaiseCustomDraw();
        }
        /// <summary>
        /// The array is indexed like View.GetDisplayPoints(), and each entry receives this owner
        /// and its position.
        /// </summary>
        void CalculateSeriesPointsViewData() {
            int count = View.GetDisplayPoints().Length;
            seriesPointsViewData = new SeriesPointViewData[count];
            for (int i = 0; i < count; i++)
                seriesPointsViewData[i] = new SeriesPointViewData(this, i);
        }
        /// <summary>
        /// The order matters: options are created, the series event is raised, points are built,
        /// then point events are raised. Point handlers therefore run after series handlers.
        /// </summary>
        void Calculate() {
            drawOptions = View.CreateSeriesDrawOptions();
            RaiseCustomDrawSeries();
            CalculateSeriesPointsViewData();
            RaiseCustomDrawSeriesPoint();
        }
        /// <summary>
        /// A negative index selects the series options, and a non-negative index selects a point's
        /// options. For example, -1 gives the series options and 2 gives the third point's. An
        /// index past the array end throws.
        /// </summary>
        public DrawOptions GetDrawOptions(int index) {
            if (drawOptions == null || seriesPointsViewData == null)
                throw new NullReferenceException("draw options not calculated");
            return index >= 0 ? seriesPointsViewData[index].DrawOptions : drawOptions;
        }
        /// <summary>
        /// A hidden series yields an empty array. With ActualColorEach, the point array itself is
        /// returned as the legend items; otherwise the series is a single item.
        /// </summary>
        public ILegendItem[] GetLegendItems() {
            if (!View.Series.ShowInLegend)
                return new ILegendItem[0];
            if (View.ActualColorEach)
                return seriesPointsViewData;
            else
                return new ILegendItem[] { this };
        }
        /// <summary>
        /// A container is always returned, even when there are no points.
        /// </summary>
        public GraphicsCommand CreateSeriesLabelGraphicsCommand() {
            GraphicsCommand command = new ContainerGraphicsCommand();
            foreach (SeriesPointViewData seriesPointViewData in SeriesPointsViewData)
                command.AddChildCommand(seriesPointViewData.CreateSeriesLabelGraphicsCommand());
            return command;
        }
        public GraphicsCommand CreateSeriesLabelConnectorGraphicsCommand() {
            GraphicsCommand command = new ContainerGraphicsCommand();
            foreach (SeriesPointViewData seriesPointViewData in SeriesPointsViewData)
                command.AddChildCommand(seriesPointViewData.CreateSeriesLabelConnectorGraphicsCommand());
            // When the container received no children, the result is null instead of an empty
            // container.
            return (command.Children.Length > 0) ? command : null;
        }
        #endregion

		public abstract GraphicsCommand CreateGraphicsCommand();
		public abstract GraphicsCommand CreateShadowGraphicsCommand();
    }

	public class SimpleDiagramSeriesViewData : SeriesViewData {
		/// <summary>
		/// This stays null until CalculateLayout runs, and it remains null when View is not a
		/// SimpleDiagramSeriesViewBase.
		/// </summary>
		SimpleDiagramSeriesLayout layout;

		public SimpleDiagramSeriesLayout Layout { get { return layout; } }

		public SimpleDiagramSeriesViewData(SeriesViewBase view)
			: base(view) {
		}


		public void CalculateLayout(INativeGraphics gr, Rectangle bounds) {
			SimpleDiagramSeriesViewBase simpleView = View as SimpleDiagramSeriesViewBase;
			if(simpleView != null) layout = simpleView.CalculateLayout(gr, bounds, this);
		}
		/// <summary>
		/// Uses a direct cast, so View must be a SimpleDiagramSeriesViewBase. Each point's
		/// LabelViewData is replaced with a newly calculated value.
		/// </summary>
		public void CalculateSeriesLabelsViewData(INativeGraphics gr, Rectangle bounds) {
			for (int i = 0; i < SeriesPointsViewData.Length; i++)
				SeriesPointsViewData[i].LabelViewData = ((SimpleDiagramSeriesViewBase)View).CalculateSeriesLabelViewData(gr, bounds, SeriesPointsViewData[i].SeriesPoint);
		}
		public override GraphicsCommand CreateGraphicsCommand() {
			return layout != null ? layout.CreateGraphicsCommand() : null;
		}
		public override GraphicsCommand CreateShadowGraphicsCommand() {
			return layout != null ? layout.CreateShadowGraphicsCommand() : null;
		}
		/// <summary>
		/// This is not an override, because SeriesViewData declares no such method. It returns null
		/// when there is no layout.
		/// </summary>
		public GraphicsCommand CreateExclamationGraphicsCommand() { 
			return layout != null ? layout.CreateExclamationGraphicsCommand() : null;
		}
	}

    /// <summary>
    /// The 3D variant keeps the full chart bounds alongside its own diagram bounds.
    /// </summary>
    public class SimpleDiagram3DViewData : Diagram3DViewData {
        Rectangle chartBounds;

        public Rectangle ChartBounds { get { return chartBounds; } }
        public override Rectangle MappingBoundsForLegend { get { return Bounds; } }

        public SimpleDiagram3DViewData(Rectangle bounds, Rectangle chartBounds) : base(bounds) {
            this.chartBounds = chartBounds;
        }
    }
}
