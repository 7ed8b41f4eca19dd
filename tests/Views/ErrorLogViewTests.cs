/*
 * Checks that the error log view lists device errors from ERRLOG_LAST newest first, numbering the
 * older entries. It also checks that its buttons jump to and clear entries, and that it reports
 * and applies its column layout.
 */
using System.Windows.Forms;
using STDGUITYPELIBLib;
using Xunit;

namespace Tests.Views
{
	public class ErrorLogViewTests
	{
		[Fact]
		public void ErrorLogListsDeviceErrorsNewestFirst()
		{
			var view = new GenericErrorLogView.UserControl();
			using (var host = new ViewHost(view, "LabParam=ERRLOG_LAST|LabAccess=offline|ParParam=ERRLOG_LAST|ParAccess=offline"))
			{
				var combo = (ComboBox)view.Controls["comboBox"];
				ViewHost.Pump(() => combo.Items.Count == 1, "first entry");
				Assert.Matches(@"^\d.* Sensor failure$", (string)combo.Items[0]);
				Assert.Equal("Last error:", view.Controls["linkLabel"].Text);

				// Each write appends an entry: the newest has no number, and older ones are
				// numbered (1), (2) counting down from the newest.
				host.Device.Set("ERRLOG_LAST", 1, 2);
				host.Device.Set("ERRLOG_LAST", 1, 3);
				ViewHost.Pump(() => combo.Items.Count == 3, "three entries");
				Assert.EndsWith(" Memory error", (string)combo.Items[0]);
				Assert.Matches(@"^\(1\) \d.* Supply voltage low$", (string)combo.Items[1]);
				Assert.Matches(@"^\(2\) \d.* Sensor failure$", (string)combo.Items[2]);

				combo.SelectedIndex = 2;
				((Button)view.Controls["buttonCurrent"]).PerformClick();
				// buttonCurrent returns the selection to the newest entry, and buttonClear keeps
				// only that entry.
				Assert.Equal(0, combo.SelectedIndex);
				((Button)view.Controls["buttonClear"]).PerformClick();
				Assert.Single(combo.Items);
				Assert.EndsWith(" Memory error", (string)combo.Items[0]);

				int label, value, unit, height;
				((ISTDGUIModuleLayout)view).GetDimension(out label, out value, out unit, out height);
				Assert.True(label > 0 && value > 50 && unit == 0 && height == 21);
				((ISTDGUIModuleLayout)view).SetLayout(label, value, 0);
				Assert.True(combo.Visible);
				// The combo box starts five pixels past the label width.
				Assert.Equal(label + 5, combo.Left);
			}
		}
	}
}
