// Tests of the XtraCharts fragment (011): the Design folder's converters, serializer and editor
// forms on chart elements (forms under xvfb).
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Design;
using DevExpress.XtraCharts.Native;
using Xunit;

namespace Tests.XtraCharts {
	public class XtraChartsDesignTests {
		[Fact]
		public void Converters_DescribeAndFilterElements() {
			FullStackedBarPointOptions options = new FullStackedBarPointOptions();
			PercentOptionsTypeConverter converter = new PercentOptionsTypeConverter();
			// ValuePercentPrecision is offered only while ValueAsPercent is true; once it is
			// switched off, the converter drops the property.
			Assert.NotNull(converter.GetProperties(null, options.PercentOptions, null)["ValuePercentPrecision"]);
			options.PercentOptions.ValueAsPercent = false;
			Assert.Null(converter.GetProperties(null, options.PercentOptions, null)["ValuePercentPrecision"]);
			// Invoking the descriptor must build a new StackedBarSeriesView, which shows the
			// converter describes how to recreate the view.
			InstanceDescriptor descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(new StackedBarSeriesView()).ConvertTo(new StackedBarSeriesView(), typeof(InstanceDescriptor));
			Assert.IsType<StackedBarSeriesView>(descriptor.Invoke());
		}

		[Fact]
		public void ItemSerializer_WritesTheElementsCreation() {
			DesignerSerializationManager manager = new DesignerSerializationManager();
			// Serialize is called inside the session, which the using block keeps open until the
			// check is done.
			using(manager.CreateSession()) {
				// The axis is created with a name, yet the expected creation expression names only
				// its type and passes no constructor arguments.
				CodeObjectCreateExpression creation = (CodeObjectCreateExpression)new ChartItemSerializer().Serialize(manager, new SecondaryAxisX("secondaryAxisX1"));
				Assert.Equal(typeof(SecondaryAxisX).FullName, creation.CreateType.BaseType);
				Assert.Empty(creation.Parameters);
			}
		}

		/// <summary>
		/// Builds Gantt points "Task 1" to "Task 4" with values i and i + 2, and links the first
		/// point to the third, "Task 3".
		/// </summary>
		static Series CreateTasks() {
			Chart chart = XtraChartsComputeTests.CreateChart();
			Series series = new Series("Tasks", new OverlappedGanttSeriesView());
			for(int i = 1; i <= 4; i++)
				series.Points.Add(new SeriesPoint("Task " + i, (double)i, (double)(i + 2)));
			chart.AddSeries(series);
			series.Points[0].Relations.Add(new TaskLink(series.Points[2]));
			return series;
		}
		/// <summary>
		/// Returns the first ListBox among the form's top-level controls, or null if there is none;
		/// nested controls are not searched.
		/// </summary>
		static ListBox ListOf(Form form) {
			foreach(Control control in form.Controls)
				if(control is ListBox)
					return (ListBox)control;
			return null;
		}

		[Fact]
		public void EditorForms_OpenOnTheirCollections() {
			Series series = CreateTasks();
			using(PointsListForm form = new PointsListForm(series.Points[0])) {
				form.Show();
				// The form opened for the first point is expected to report only the second point
				// as selected.
				Assert.Equal(new[] { series.Points[1] }, form.GetSelectedPoints());
			}
			using(TaskLinkCollectionEditorForm form = new TaskLinkCollectionEditorForm(series.Points[0].Relations)) {
				form.Show();
				// The link editor lists the linked point by its argument, "Task 3".
				Assert.Equal(new object[] { "Task 3" }, new System.Collections.ArrayList(ListOf(form).Items).ToArray());
				Assert.Equal("Task Links Collection Editor", form.Text);
			}
			XYDiagram diagram = (XYDiagram)series.Owner.Diagram;
			using(SecondaryAxisXCollectionEditorForm form = new SecondaryAxisXCollectionEditorForm(new ServiceContainer(), diagram.SecondaryAxesX)) {
				form.Show();
				// Every top-level button labelled "Add" is clicked. The result is expected to be
				// one axis, named "secondaryAxisX1", both in the collection and in the form's
				// list.
				foreach(Control control in form.Controls)
					if(control is Button && control.Text == "Add")
						((Button)control).PerformClick();
				Assert.Equal("secondaryAxisX1", diagram.SecondaryAxesX[0].Name);
				Assert.Equal(new object[] { "secondaryAxisX1" }, new System.Collections.ArrayList(ListOf(form).Items).ToArray());
			}
		}
	}
}
