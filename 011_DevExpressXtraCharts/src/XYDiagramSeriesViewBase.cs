/*
 * Holds the X and Y axes that a series view on an XY diagram is plotted against, and checks them
 * against the diagram of the chart that owns the series. Setting an axis calls Changing, then a
 * check that throws ArgumentException on a bad axis, then Changed. During loading the name setters
 * only store text, and OnEndLoading turns the stored names into axes, falling back to the
 * diagram's primary axes. Subclasses supply layout and drawing through the virtual hooks, whose
 * defaults return null or an empty region.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using System.Drawing;
using DevExpress.XtraCharts.Design;

namespace DevExpress.XtraCharts
{
    public abstract class XYDiagramSeriesViewBase : SeriesViewBase
    {
        /// <summary>
        /// Null until set or resolved on load; while null, AxisXName reports the diagram's primary
        /// X axis name.
        /// </summary>
        AxisXBase axisX = null;
        AxisYBase axisY = null;
        /// <summary>
        /// Name stored by the AxisXName setter; empty means OnEndLoading has nothing to resolve for
        /// X.
        /// </summary>
        string deserializedAxisXName = "";
        string deserializedAxisYName = "";

        protected internal abstract GraphicsCommand CreateShadowGraphicsCommand(SeriesPointViewData data);

        protected internal override bool DateTimeValuesSupported { get { return true; } }
		
        [
        NonTestableProperty,
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Description("Gets or sets the AxisX - an object, representing the X-Axis, that is used to plot the current series on a XYDiagram."),
        TypeConverter(typeof(SeriesViewAxisXTypeConverter))
        ]
        public AxisXBase AxisX
        {
            get { return axisX; }
            set
            {
                // Assigning the current axis raises no notifications. If SetAxisX throws, Changing
                // has already run, Changed does not run, and the field keeps its old value.
                if (value != axisX)
                {
                    Changing();
                    SetAxisX(value);
                    Changed();
                }
            }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        NonTestableProperty,
        Description("Gets or sets the AxisY - an object, representing the Y-Axis, that is used to plot the current series on a XYDiagram."),
        TypeConverter(typeof(SeriesViewAxisYTypeConverter))
        ]
        public AxisYBase AxisY
        {
            get { return axisY; }
            set
            {
                if (value != axisY)
                {
                    Changing();
                    SetAxisY(value);
                    Changed();
                }
            }
        }
        [
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
        NonTestableProperty
        ]
        public string AxisXName
        {
            // Falls back to the primary axis name when no axis is bound, and to an empty string
            // when the view cannot reach an XY diagram.
            get
            {
                if (axisX != null)
                   return axisX.Name;
                else
                {
                    XYDiagram diagram = GetXYDiagram();
                    if (diagram != null)
                       return diagram.AxisX.Name;
                }
                return string.Empty;
            }
            // Does not rebind the axis; the value is only stored and takes effect when
            // OnEndLoading runs.
            set
            {
                deserializedAxisXName = value;
            }
        }
        [
        EditorBrowsable(EditorBrowsableState.Never),
        NonTestableProperty,
        Browsable(false)
        ]
        public string AxisYName
        {
            get
            {
                if (axisY != null)
                   return axisY.Name;
                else
                {
                    XYDiagram diagram = GetXYDiagram();
                    if (diagram != null)
                       return diagram.AxisY.Name;
                }
                    
                return string.Empty;
            }
            set
            {
                deserializedAxisYName = value;
            }
        }

        protected XYDiagramSeriesViewBase()
        {
        }

        /// <summary>
        /// A view also needs serializing when either axis is bound to something other than the
        /// diagram's primary axis.
        /// </summary>
        protected internal override bool ShouldSerialize()
        {
            return base.ShouldSerialize() || ShouldSerializeAxisXName() || ShouldSerializeAxisYName();
        }        
        /// <summary>
        /// True only when an axis is bound, the diagram is reachable and the axis is not the
        /// primary one; a view detached from a chart never writes its axis name.
        /// </summary>
        bool ShouldSerializeAxisX()
        {
            if (axisX == null)
                return false;
            XYDiagram diagram = GetXYDiagram();
            if (diagram == null)
                return false;
            return axisX != diagram.AxisX;
        }
        bool ShouldSerializeAxisY()
        {
            if (axisY == null)
                return false;
            XYDiagram diagram = GetXYDiagram();
            if (diagram == null)
                return false;
            return axisY != diagram.AxisY;
        }

        bool ShouldSerializeAxisXName() { return ShouldSerializeAxisX(); }
        bool ShouldSerializeAxisYName() { return ShouldSerializeAxisY(); }

        /// <summary>
        /// Walks view to owner series to chart to diagram, returning null if any link is missing or
        /// the diagram is not an XYDiagram.
        /// </summary>
        XYDiagram GetXYDiagram()
        {
            SeriesBase series = Owner as SeriesBase;
            if (series == null)
                return null;
            Native.Chart chart = series.Owner;
            if (chart != null)
                return chart.Diagram as XYDiagram;
            return null;
        }
        /// <summary>
        /// Null is always rejected. Without a diagram only the type is checked, so any AxisX or
        /// SecondaryAxisX passes. With a diagram, the primary axis passes, and any other axis must
        /// be a SecondaryAxisX present in SecondaryAxesX; a secondary axis removed from the diagram
        /// fails with the non-existent message.
        /// </summary>
        void CheckAxisX(AxisXBase axisX)
        {
            if (axisX == null)
            {
                throw new ArgumentException(
                    ChartLocalizer.GetString(ChartStringId.MsgNullSeriesViewAxisX));
            }
            XYDiagram diagram = GetXYDiagram();
            SecondaryAxisX secondaryAxisX = axisX as SecondaryAxisX;
            if (diagram == null)
            {
                if (secondaryAxisX == null && !(axisX is AxisX))
                {
                    throw new ArgumentException(
                        ChartLocalizer.GetString(ChartStringId.MsgIncorrectSeriesViewAxisX));
                }
            }
            else
            {
                if (axisX != diagram.AxisX)
                {
                    if (secondaryAxisX == null)
                    {
                        throw new ArgumentException(
                            ChartLocalizer.GetString(ChartStringId.MsgIncorrectSeriesViewAxisX));
                    }
                    else
                    {
                        if (!diagram.SecondaryAxesX.Contains(secondaryAxisX))
                        {
                            throw new ArgumentException(
                                ChartLocalizer.GetString(ChartStringId.MsgNonExistentSeriesViewAxisX));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as CheckAxisX, applied to the Y axis, the primary AxisY and SecondaryAxesY.
        /// </summary>
        void CheckAxisY(AxisYBase axisY)
        {
            if (axisY == null)
            {
                throw new ArgumentException(
                    ChartLocalizer.GetString(ChartStringId.MsgNullSeriesViewAxisY));
            }
            XYDiagram diagram = GetXYDiagram();
            SecondaryAxisY secondaryAxisY = axisY as SecondaryAxisY;
            if (diagram == null)
            {
                if (secondaryAxisY == null && !(axisY is AxisY))
                {
                    throw new ArgumentException(
                        ChartLocalizer.GetString(ChartStringId.MsgIncorrectSeriesViewAxisY));
                }
            }
            else
            {
                if (axisY != diagram.AxisY)
                {
                    if (secondaryAxisY == null)
                    {
                        throw new ArgumentException(
                            ChartLocalizer.GetString(ChartStringId.MsgIncorrectSeriesViewAxisY));
                    }
                    else
                    {
                        if (!diagram.SecondaryAxesY.Contains(secondaryAxisY))
                        {
                            throw new ArgumentException(
                                ChartLocalizer.GetString(ChartStringId.MsgNonExistentSeriesViewAxisY));
                        }
                    }
                }
            }            
        }
        /// <summary>
        /// Checks before storing, so a rejected axis leaves the field unchanged; raises no change
        /// notifications itself.
        /// </summary>
        internal void SetAxisX(AxisXBase axisX)
        {
            CheckAxisX(axisX);
            this.axisX = axisX;
        }
        internal void SetAxisY(AxisYBase axisY)
        {
            CheckAxisY(axisY);
            this.axisY = axisY;
        }
        /// <summary>
        /// Null means no label for this point, either because the subclass creates no label data or
        /// because Calculate reports that it could not be laid out.
        /// </summary>
        protected internal SeriesLabelViewData CalculateSeriesLabelViewData(INativeGraphics gr, 
            XYDiagramMapping digramMapping, SeriesPoint seriesPoint)
        {
            SeriesLabelViewData labelViewData = CreateSeriesLabelViewData();
            if (labelViewData == null || !labelViewData.Calculate(gr, digramMapping, Series, seriesPoint))
                return null;
            return labelViewData;
        }
        /// <summary>
        /// With no reachable XY diagram this returns and the stored names stay unresolved. A name
        /// that matches no axis falls back to the primary axis instead of throwing, and the
        /// resolved axis is stored without running CheckAxisX.
        /// </summary>
        protected internal override void OnEndLoading()
        {
            base.OnEndLoading();
            XYDiagram diagram = GetXYDiagram();
            if (diagram == null)
                return ;
            if (deserializedAxisXName != string.Empty)
            {
                axisX = diagram.FindAxisXByName(deserializedAxisXName);
                if (axisX == null)
                    axisX = diagram.AxisX;
            }
            if (deserializedAxisYName != string.Empty)
            {
                axisY = diagram.FindAxisYByName(deserializedAxisYName);
                if (axisY == null)
                    axisY = diagram.AxisY;
            }
        }
        /// <summary>
        /// Bound axes are checked again when the series is added, because the target diagram may
        /// differ from the one, if any, seen when the axis was set. Unbound axes are skipped.
        /// </summary>
        protected internal override void CheckOnAddingSeries()
        {
            base.CheckOnAddingSeries();
            if (axisX != null)
                CheckAxisX(axisX);
            if (axisY != null)
                CheckAxisY(axisY);
        }
        /// <summary>
        /// Default hooks do nothing; subclasses that draw the series as one shape override them.
        /// </summary>
        protected internal virtual void CalculateWholeSeriesLayout(XYDiagramMapping diagramMapping, SeriesViewData viewData)
        {
        }
        protected internal virtual SeriesPointLayout CalculateSeriesPointLayout(XYDiagramMapping diagramMapping, SeriesPointViewData viewData)
        {
            return null;
        }
        protected internal virtual GraphicsCommand CreateWholeSeriesGraphicsCommand(SeriesViewData viewData)
        {
            return null;
        }
        protected internal virtual GraphicsCommand CreateWholeSeriesShadowGraphicsCommand(SeriesViewData viewData)
        {
            return null;
        }
        /// <summary>
        /// Default hit region is empty, so a whole series that does not override this cannot be hit
        /// as a whole.
        /// </summary>
        protected internal virtual Region CalculateWholeSeriesHitRegion(SeriesViewData viewData)
        {
            return GraphicUtils.GetEmptyRegion();
        }
        /// <summary>
        /// Copies both the axis reference and the name. The reference is usable at once, and the
        /// name goes to the stored-name field so a later OnEndLoading can bind it by name.
        /// </summary>
        public override void Assign(ChartElement obj)
        {
            base.Assign(obj);

            XYDiagramSeriesViewBase view = obj as XYDiagramSeriesViewBase;
            if (view == null)
                return;

            // Written to the field directly, so CheckAxisX does not run on the copied axis.
            axisX = view.axisX;
            // When the source has no bound axis, its getter returns the primary axis name or an
            // empty string, and that is what gets stored here.
            AxisXName = view.AxisXName;
            axisY = view.axisY;
            AxisYName = view.AxisYName;
        }
    }
}
