/*
 * Live plot control that keeps the latest value for each integer handler and appends it as a point
 * stamped with the current time to that handler's trace. InitializePlotControl creates the data
 * view and time X axis, AddAxisToDisplay creates a Y axis named "Y-Axis " plus the handler, and
 * AddCurveToDisplay binds a trace to that axis name. DisplayNewValue updates the value cache and
 * redraws every cached value, while a 10 s timer redraws only when no update has arrived for 10 s.
 * Axis titles are built from a label, a unit table and a unit value, each stored separately by
 * axis name.
 */
namespace WelleTro.Welnevan.SDKModule.ObserveModule
{
    using System;
    using System.Collections;
    using System.Timers;
    using System.Runtime.InteropServices;

    using System.Drawing;
    using Solvonex.Classes;
    using Solvonex.Instrumentation.Plotting;
    
    [ComVisible(false)]
    public class LiveCurvePlotControl : CWSolvoNexPlot
    {
        /// <summary>
        /// Maps each handler to its PlotChannelTrace; the same handler number also forms the name
        /// of the Y axis the trace is bound to.
        /// </summary>
        private Hashtable _htCurves;
        /// <summary>
        /// Holds the last value per handler; every draw pass plots all entries, so a handler's
        /// value is repeated until it is replaced.
        /// </summary>
        private Hashtable _htValues;
        /// <summary>
        /// These three tables are keyed by the axis name string ("Y-Axis " plus handler), not by
        /// the integer, and SetAxisTitle reads all three together.
        /// </summary>
        private Hashtable AxisLabels;
        private Hashtable AxisUnitEnums;
        private Hashtable AxisUnitValues;
        private DateTime _lastUpdate;
        System.Timers.Timer _updateTimer;
        double minValue;

         public LiveCurvePlotControl()
        {
            _htCurves = new Hashtable();
            _htValues = new Hashtable();
            AxisLabels = new Hashtable();
            AxisUnitEnums = new Hashtable();
            AxisUnitValues = new Hashtable();

            _updateTimer = new System.Timers.Timer();
            _updateTimer.Interval = 10000;  // in ms
            // Elapsed is marshalled through this control, so UpdateTimeout touches the traces on
            // the control's thread rather than a thread-pool thread.
            _updateTimer.SynchronizingObject = this;
            _updateTimer.Enabled = true;
            _updateTimer.Elapsed += new ElapsedEventHandler(UpdateTimeout);
        }

        /// <summary>
        /// The caches are released here, so methods that read them must not run after disposal; the
        /// timer is stopped so it raises no further Elapsed events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _htCurves = null;
            _htValues = null;
            if (_updateTimer != null)
            {
                _updateTimer.Stop();
                _updateTimer = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run before points are drawn: it adds the only data view and the X axis, whose
        /// time-formatted labels display the DateTime.Now stamps that DrawCachedPoints passes.
        /// </summary>
        public void InitializePlotControl()
        {
            PlotDataView dataView1 = new PlotDataView();
            dataView1.Color = Color.White;
            dataView1.Name = "Data-View 1";
            dataView1.TitleText = "Data-View 1";
            dataView1.DockOrder = 0;

            base.DataViews.Add(dataView1);

            base.BackColor = Color.White;
            
            base.DefaultGridLineColor = Color.LightGray;
            base.ForeColor = Color.Black;

            PlotXAxis xAxis1 = new PlotXAxis();
            xAxis1.DockOrder = 0;
            xAxis1.Name = "X-Axis 1";
            xAxis1.Title.Text = "X-Axis 1";
            xAxis1.ContextMenuEnabled = false;
            xAxis1.TextFormatting.Style = Solvonex.Types.TextFormatDoubleStyle.Time;
            xAxis1.Span = 0.0104166666642413;
            xAxis1.Tracking.Enabled = true;
            xAxis1.Tracking.Style = Solvonex.Types.PlotTrackingStyle.Max;
            xAxis1.Tracking.ExpandStyle = Solvonex.Types.PlotTrackingExpandStyle.Fixed;

            base.XAxes.Add(xAxis1);
        }

        /// <summary>
        /// Fixed-range axis: for min -10 and max 50 the axis starts at -10 with span 60. The name
        /// must match the YAxisName a curve for the same handler uses.
        /// </summary>
        internal void  AddAxisToDisplay(int handler, string name, double min, double max, Color axisColor)
        {
            PlotYAxis yAxis = new PlotYAxis();
            minValue = min;

            yAxis.Name = "Y-Axis " + handler.ToString();
            yAxis.Title.Text = name;
            yAxis.Title.Visible = true;
            yAxis.Title.MarginOuter = 0.5;
            yAxis.Title.MarginSpacing = -1;
            yAxis.ContextMenuEnabled = false;
            yAxis.CanFocus = false;

            yAxis.Min = min;
            yAxis.Span = max - min;
            yAxis.Color = axisColor;

            yAxis.TextFormatting.PrecisionStyle = Solvonex.Types.PrecisionStyle.FixedDigits;
            yAxis.TextFormatting.Precision = 3;

            yAxis.DockOrder = handler;
            base.YAxes.Add(yAxis);
        }

        /// <summary>
        /// Axis without range or label; its title stays empty until SetYAxisName and
        /// SetYAxisUnitEnum give SetAxisTitle both parts.
        /// </summary>
        internal void  AddAxisToDisplay(int handler, Color axisColor, bool logarithmic)
        {
            PlotYAxis yAxis = new PlotYAxis();

            yAxis.Name = "Y-Axis " + handler.ToString();
            yAxis.Title.Text = "";
            yAxis.Title.Visible = true;
            yAxis.Title.MarginOuter = 0.5;
            yAxis.Title.MarginSpacing = -1;
            yAxis.ContextMenuEnabled = false;
            yAxis.CanFocus = false;
            yAxis.Color = axisColor;

            yAxis.TextFormatting.PrecisionStyle = Solvonex.Types.PrecisionStyle.FixedDigits;
            yAxis.TextFormatting.Precision = 3;

            yAxis.DockOrder = handler;
            if (logarithmic)
            {
                yAxis.ScaleType = Solvonex.Types.ScaleType.Logrithmic;
            }
            base.YAxes.Add(yAxis);
        }

        /// <summary>
        /// A handler can hold only one curve: a second call throws ArgumentException from
        /// _htCurves.Add, after the trace is already in Channels.
        /// </summary>
        internal void  AddCurveToDisplay( int handler, string name, Color curveColor)
        {
            PlotChannelTrace trace = new PlotChannelTrace();
            trace.Color = Color.Black;
            trace.Trace.Thickness = 2;
            trace.ContextMenuEnabled = false;
            trace.Name = name;
            trace.TitleText = name;
            trace.DataPointsMoveStyle = Solvonex.Types.PlotDataMoveStyle.Native;
            trace.YAxisName = "Y-Axis " + handler.ToString();
            trace.Color = curveColor;

            base.Channels.Add(trace);
            _htCurves.Add(handler, trace);
         }

        internal void  AddCurveToDisplay(int handler, Color curveColor)
        {
            PlotChannelTrace trace = new PlotChannelTrace();
            trace.Color = Color.Black;
            trace.Trace.Thickness = 2;
            trace.ContextMenuEnabled = false;
            trace.DataPointsMoveStyle = Solvonex.Types.PlotDataMoveStyle.Native;
            trace.YAxisName = "Y-Axis " + handler.ToString();
            trace.Color = curveColor;

            base.Channels.Add(trace);
            _htCurves.Add(handler, trace);
        }

        /// <summary>
        /// Because DrawCachedPoints plots every cached value, one update adds a point to every
        /// curve; with handlers 1 and 2 cached, a new value for 1 also repeats 2's last value.
        /// </summary>
        internal void  DisplayNewValue(int handler, double newValue)
        {
            _lastUpdate = DateTime.Now;

            if (_htValues.Contains(handler))
            {
                _htValues[handler] = newValue;
            }
            else
            {
                _htValues.Add(handler, newValue);
            }

            DrawCachedPoints();
        }

        internal void SetYAxisName(int handler, string name)
        {
            if (!AxisLabels.Contains("Y-Axis " + handler.ToString()))
            {
                AxisLabels.Add("Y-Axis " + handler.ToString(), name);
            }
            else
            {
                AxisLabels["Y-Axis " + handler.ToString()] = name;
            }
            SetAxisTitle(handler);
        }

        /// <summary>
        /// Each item must be a string "id:text"; "2:mbar" maps 2 to "mbar". A non-numeric id throws
        /// FormatException, a missing colon IndexOutOfRangeException, and a repeated id
        /// ArgumentException; only the text between the first and second colon is kept.
        /// </summary>
        internal void SetYAxisUnitEnum(int handler, Array unitArray)
        {
            Hashtable unitHash = new Hashtable();
            foreach (string item in unitArray)
            {
                string[] divided = item.Split(':');
                int id = Convert.ToInt32(divided[0]);
                unitHash.Add(id, divided[1]);
            }

            if (!AxisUnitEnums.Contains("Y-Axis " + handler.ToString()))
            {
                AxisUnitEnums.Add("Y-Axis " + handler.ToString(), unitHash);
            }
            else
            {
                AxisUnitEnums["Y-Axis " + handler.ToString()] = unitHash;
            }
            SetAxisTitle(handler);
        }

        internal void SetYAxisUnitValue(int handler, int unitValue)
        {
            if (!AxisUnitValues.Contains("Y-Axis " + handler.ToString()))
            {
                AxisUnitValues.Add("Y-Axis " + handler.ToString(), unitValue);
            }
            else
            {
                AxisUnitValues["Y-Axis " + handler.ToString()] = unitValue;
            }
            SetAxisTitle(handler);
        }

        /// <summary>
        /// The title changes only when both a label and a unit table exist; with label "Pressure",
        /// table {2:"mbar"} and unit value 2 it becomes "Pressure [mbar]". A unit value never set
        /// counts as 0, and a value missing from the table leaves the label alone.
        /// </summary>
        private void SetAxisTitle(int handler)
        {
            foreach (PlotYAxis yAxis in YAxes)
            {
                if (yAxis.Name == "Y-Axis " + handler.ToString())
                {
                    string axisName = null;
                    Hashtable axisUnitEnums = null;
                    int unitValue = 0;

                    if (AxisLabels.Contains("Y-Axis " + handler.ToString()))
                    {
                        axisName = (string)AxisLabels["Y-Axis " + handler.ToString()];
                    }
                    if (AxisUnitEnums.Contains("Y-Axis " + handler.ToString()))
                    {
                        axisUnitEnums = (Hashtable)AxisUnitEnums["Y-Axis " + handler.ToString()];
                    }
                    if (AxisUnitValues.Contains("Y-Axis " + handler.ToString()))
                    {
                        unitValue = (int)AxisUnitValues["Y-Axis " + handler.ToString()];
                    }
                    if (axisName != null && axisUnitEnums != null)
                    {
                        if (axisUnitEnums.Contains(unitValue))
                        {
                            yAxis.Title.Text = axisName + " [" + (string)axisUnitEnums[unitValue] + "]";
                        }
                        else
                        {
                            yAxis.Title.Text = axisName;
                        }
                    }
                }
            }         
        }

        /// <summary>
        /// Keeps the current maximum: for an axis 0..100 and min 20, Max is read as 100 first, then
        /// the span becomes 80. A handler with no axis changes nothing.
        /// </summary>
        internal void  SetYAxisMin(int handler, double min)
        {
            foreach (PlotYAxis yAxis in YAxes)
            {
                if (yAxis.Name == "Y-Axis " + handler.ToString())
                {
                    double prevMax = yAxis.Max;
                    yAxis.Min = min;
                    yAxis.Span = prevMax - min;
                }
            }
        }

        /// <summary>
        /// Keeps the current minimum and adjusts only the span, so max 150 on an axis starting at
        /// 20 gives span 130.
        /// </summary>
        internal void  SetYAxisMax(int handler, double max)
        {
            foreach (PlotYAxis yAxis in YAxes)
            {
                if (yAxis.Name == "Y-Axis " + handler.ToString())
                {
                    yAxis.Span = max - yAxis.Min;
                }
            }
        }



        /// <summary>
        /// Values for handlers that have no curve stay cached but are skipped.
        /// </summary>
        private void DrawCachedPoints()
        {
            foreach (DictionaryEntry de in _htValues)
            {
                if (_htCurves.Contains(de.Key))
                {
                    PlotChannelTrace trace = (PlotChannelTrace)_htCurves[de.Key];
                    trace.AddXY(DateTime.Now, (double)de.Value);
                }
            }
        }

        /// <summary>
        /// With the 10 s interval, a tick 5 s after the last update draws nothing, while the next
        /// tick, 15 s after it, redraws the cached values so traces keep extending while no new
        /// data arrives.
        /// </summary>
        private void UpdateTimeout(object sender, ElapsedEventArgs e)
        {
            if (_lastUpdate + TimeSpan.FromSeconds(10) < DateTime.Now)
            {
                DrawCachedPoints();
            }
        }

     }//class LiveCurvePlotControl
}
