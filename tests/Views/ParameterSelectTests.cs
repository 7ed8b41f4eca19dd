/*
 * Walks the parameter selector through a full edit: collapsed start, opening the editor, changing
 * the list from the device tree, and confirming. Start sets PARSEL_STATUS to 1. OK resets it to 0
 * and writes one descriptor per listed parameter into PARSEL_VIEW_IF_1 onward, in list order.
 */
using System.Linq;
using System.Windows.Forms;
using GenericParameterSelect;
using STDGUITYPELIBLib;
using Xunit;

namespace Tests.Views
{
	public class ParameterSelectTests
	{
		/// <summary>
		/// DynParamViewTests uses the same value, so both drive the same menu.
		/// </summary>
		internal const string Init = "MainMenu=PARSEL_MAIN|MainMenuAccess=offline";

		[Fact]
		public void SelectionOkWritesInterfaceVariables()
		{
			var view = new GenericParameterSelect.UserControl();
			using (var host = new ViewHost(view, Init))
			{
				var start = (Button)view.Controls["buttonStart"];
				ViewHost.Pump(() => start.Visible && view.Controls["linkLabelConfigure"].Text == "Displayed parameters:", "collapsed");
				int label, value, unit, height;
				((ISTDGUIModuleLayout)view).GetDimension(out label, out value, out unit, out height);
				// While collapsed, the control is a single 23-pixel row.
				Assert.True(label > 0 && value == 35 && height == 23);

				start.PerformClick();
				Assert.Equal(1, host.Device.Get("PARSEL_STATUS", 1));
				var tabs = (TabControl)view.Controls["groupBoxFrame"].Controls["tabControlSelect"];
				Assert.Equal(2, tabs.TabPages.Count);
				var tab = (TabPageSelect)tabs.TabPages[0];
				// The tree and list are not filled at once, so the test waits for both before
				// reading them.
				ViewHost.Pump(() => tab.Text == "View" && tab.listView.Items.Count == 2 && tab.treeView.Nodes.Count == 2
					&& tab.treeView.Nodes[0].Nodes.Count > 0 && tab.listView.Items[0].Text == "Pressure", "tree and list");
				Assert.Equal(new[] { "Setup", "AI 1" }, tab.treeView.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal("Damping", tab.listView.Items[1].Text);

				// Del, Up and Add: the list becomes Damping, Device tag
				tab.listView.Items[0].Selected = true;
				// Deleting Pressure and adding Device tag leaves Damping and Device tag.
				tab.buttonDel.PerformClick();
				tab.treeView.SelectedNode = tab.treeView.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Device tag");
				tab.buttonAdd.PerformClick();
				ViewHost.Pump(() => tab.listView.Items.Count == 2 && tab.listView.Items[1].Text == "Device tag", "added");

				// the third level opens when Setup is expanded: Setup > Display > Status is added
				tab.treeView.Nodes[0].Expand();
				TreeNode display = tab.treeView.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Display");
				ViewHost.Pump(() => display.Nodes.Count == 2 && display.Nodes[0].Text == "Pressure" && display.Nodes[1].Text == "Status", "Setup > Display");
				tab.treeView.SelectedNode = display.Nodes[1];
				tab.buttonAdd.PerformClick();
				ViewHost.Pump(() => tab.listView.Items.Count == 3, "Status added");

				((Button)view.Controls["groupBoxFrame"].Controls["buttonOK"]).PerformClick();
				Assert.Equal(0, host.Device.Get("PARSEL_STATUS", 1));
				// Each descriptor is pipe-separated: module, menu, parameter name, a number and
				// the access mode.
				Assert.Equal("modEHStandardmodule_online|menuSetup|DAMPING|2|offline", host.Device.Get("PARSEL_VIEW_IF_1", 1));
				Assert.Equal("modEHStandardmodule_online|menuSetup|TAG|0|offline", host.Device.Get("PARSEL_VIEW_IF_2", 1));
				Assert.Equal("modEHStandardmodule_online|menuDisplay|PV_STATUS|1|offline", host.Device.Get("PARSEL_VIEW_IF_3", 1));
			}
		}
	}
}
