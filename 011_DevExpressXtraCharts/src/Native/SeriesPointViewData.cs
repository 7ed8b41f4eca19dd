/*
 * Wraps one point of a series for drawing. The constructor picks the point from the series'
 * display points and gives it its own copy of the series draw options. The Calculate methods fill
 * in its layout and, through the label data, adjust the diagram bounds. The Create methods turn
 * the point into graphics commands for the point, its shadow, its label, its label connector and
 * its legend entry. A layout must be calculated before the hit region is requested.
 */
using DevExpress.Utils.Drawing;
using System.Drawing;
using DevExpress.XtraEditors;

namespace DevExpress.XtraCharts.Native {   
    public class SeriesPointViewData : ILegendItem {
        private SeriesViewData seriesViewData;
        private DrawOptions drawOptions;
        private SeriesPoint seriesPoint;
        private SeriesPointLayout layout;
        private SeriesLabelViewData labelViewData;
        
        SeriesViewData SeriesViewData { 
            get { return seriesViewData; } 
        }
        public SeriesPoint SeriesPoint { 
            get {     return seriesPoint; } 
        }
        public DrawOptions DrawOptions {
            get { return drawOptions; }
        }
        public SeriesPointLayout Layout { 
            get { return layout; } 
        }
        public SeriesLabelViewData LabelViewData {
            get { return labelViewData; }
            set { labelViewData = value; }
        }
        
        /// <summary>
        /// seriesPointIndex is an index into the series' display points and is also passed to the
        /// point-specific draw option initializer.
        /// </summary>
        public SeriesPointViewData(SeriesViewData seriesViewData, int seriesPointIndex) {
            this.seriesViewData = seriesViewData;
            SeriesViewBase view = SeriesViewData.View;
            Series series = view.Series;
            seriesPoint = series.GetDisplayPoints()[seriesPointIndex];
            // Cloning first lets the point-specific initialization below, and any custom-draw
            // handler, change options for this point without touching the series-level options
            // that the other points start from.
            drawOptions = (DrawOptions)seriesViewData.DrawOptions.Clone();
            drawOptions.InitializeSeriesPointDrawOptions(view, seriesPointIndex);
        }
        string ILegendItem.Text {
            get {
                return SeriesViewData.View.Series.PointOptions.
                    ConstructText(SeriesPoint);
            }
        }
        public void RaiseCustomDraw() {
            CustomDrawSeriesPointEventArgs e =
                new CustomDrawSeriesPointEventArgs(SeriesPoint,
                    SeriesViewData.View.Series, DrawOptions);
            // Handlers receive this point's own DrawOptions object, so whatever they change is
            // what the later graphics commands draw with.
            SeriesViewData.View.Chart.Container.OnCustomDrawSeriesPoint(e);
        }
        
        #region Layout
        public void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection) {
            if (LabelViewData != null)
                LabelViewData.CalculateDiagramBoundsCorrection(rectCorrection);
        }
        public void CalculateLayout(XYDiagramMapping digramMapping) {
            XYDiagramSeriesViewBase view = SeriesViewData.View as XYDiagramSeriesViewBase;
            // Views of any other type leave the layout as it was, which is null if it was never
            // computed.
            if (view != null)
                layout = view.CalculateSeriesPointLayout(digramMapping, this);
        }
        public void CalculateLayout(XYDiagram3DCoordsCalculator coordsCalculator) {
            XYDiagram3DSeriesViewBase view = SeriesViewData.View as XYDiagram3DSeriesViewBase;
            if (view != null)
                layout = view.CalculateSeriesPointLayout(coordsCalculator, this);
        }
        /// <summary>
        /// Reads Layout directly, so one of the CalculateLayout overloads must have set it first.
        /// </summary>
        public Region CalculateHitRegion() {
            return Layout.CalculateHitRegion();
        }
        #endregion
        
        #region Drawing
        GraphicsCommand ILegendItem.CreateGraphicsCommand(System.Drawing.Rectangle bounds) {
            // The legend command receives both this point's options and the series options, along
            // with the point itself.
            return SeriesViewData.View.Series.CreateLegendItemGraphicsCommand(bounds, DrawOptions, SeriesViewData.DrawOptions, SeriesPoint);
        }
        public GraphicsCommand CreateGraphicsCommand() {
            return SeriesViewData.View.CreateGraphicsCommand(this);
        }
        public GraphicsCommand CreateShadowGraphicsCommand() {
            // The cast throws InvalidCastException when the view is not an XY diagram view, so
            // this may only be called for such views.
            return ((XYDiagramSeriesViewBase)SeriesViewData.View).CreateShadowGraphicsCommand(this);
        }
        public GraphicsCommand CreateSeriesLabelGraphicsCommand() {
            SeriesViewBase view = SeriesViewData.View;
            // Returns null when no label data was assigned; otherwise the label is drawn in this
            // point's own color.
            if (LabelViewData != null)
                return view.Label.CreateGraphicsCommand(LabelViewData, DrawOptions.Color);
            else
                return null;
        }
        public GraphicsCommand CreateSeriesLabelConnectorGraphicsCommand() {
            SeriesViewBase view = SeriesViewData.View;
            if (LabelViewData != null)
                return view.Label.CreateConnectorGraphicsCommand(LabelViewData, DrawOptions.Color);
            else
                return null;
        }
        #endregion
    }
}
