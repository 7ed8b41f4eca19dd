/*
 * Tests the dynamic parameter view against a ViewHost device. The view must show one label/value
 * row per interface variable and follow changes to those variables and their values. It must also
 * show a selection confirmed in a parameter-select control that shares the same host manager.
 */
using System.Linq;
using System.Windows.Forms;
using STDGUITYPELIBLib;
using Xunit;

namespace Tests.Views
{
	public class DynParamViewTests
	{
		static string Rows(Control view)
		{
			// Only visible, unnamed controls count as generated row parts. Top/23 groups them into
			// 23-pixel rows, so controls at Top 0 and 23 fall in rows 0 and 1, and each row is
			// read left to right.
			var shown = view.Controls.Cast<Control>().Where(c => c.Visible && c.Name == "").OrderBy(c => c.Top / 23).ThenBy(c => c.Left);
			return string.Join("|", shown.Select(c => c.Text));
		}

		[Fact]
		public void ShowsInterfaceParametersAndFollowsChanges()
		{
			var view = new GenericDynParamView.DynParamViewControl();
			using (var host = new ViewHost(view, "InterfaceMenu=PARSEL_VIEW_INTERFACE|InterfaceAccess=offline"))
			{
				ViewHost.Pump(() => Rows(view) == "Pressure:|1.013|Damping:|2.5", "two rows");
				int label, value, unit, height;
				((ISTDGUIModuleLayout)view).GetDimension(out label, out value, out unit, out height);
				// Two 23-pixel rows give height 46, and no units are shown, so the unit width is
				// 0.
				Assert.True(label > 0 && value >= 60 && unit == 0 && height == 46);

				// Emptying IF_2 drops the Damping row, and IF_3 adds an enumerated parameter whose
				// shown text then follows the value of PV_UNIT.
				host.Device.Set("PARSEL_VIEW_IF_2", 1, "");
				host.Device.Set("PARSEL_VIEW_IF_3", 1, "modEHStandardmodule_online|menuSetup|PV_UNIT|1|offline");
				ViewHost.Pump(() => Rows(view) == "Pressure:|1.013|Unit:|bar", "enum row");
				host.Device.Set("PV_UNIT", 1, 2);
				ViewHost.Pump(() => Rows(view) == "Pressure:|1.013|Unit:|psi", "enum value");
			}
		}

		[Fact]
		public void ShowsSelectionMadeInParameterSelect()
		{
			var select = new GenericParameterSelect.UserControl();
			using (var host = new ViewHost(select, ParameterSelectTests.Init))
			{
				var view = new GenericDynParamView.DynParamViewControl();
				// Passing host.Manager makes both controls share one device, so pressing OK in the
				// selector reaches the view.
				using (new ViewHost(view, "InterfaceMenu=PARSEL_VIEW_INTERFACE|InterfaceAccess=offline", host.Manager))
				{
					ViewHost.Pump(() => Rows(view) == "Pressure:|1.013|Damping:|2.5", "two rows");
					((Button)select.Controls["buttonStart"]).PerformClick();
					var tab = (GenericParameterSelect.TabPageSelect)((TabControl)select.Controls["groupBoxFrame"].Controls["tabControlSelect"]).TabPages[0];
					ViewHost.Pump(() => tab.listView.Items.Count == 2, "list");
					// Clearing before adding leaves Device tag as the only row.
					tab.buttonClear.PerformClick();
					tab.treeView.SelectedNode = tab.treeView.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Device tag");
					tab.buttonAdd.PerformClick();
					((Button)select.Controls["groupBoxFrame"].Controls["buttonOK"]).PerformClick();
					ViewHost.Pump(() => Rows(view) == "Device tag:|PT-101", "selection shown");
				}
			}
		}
	}
}
