/*
 * Declares a click callback delegate that receives only ButtonColumnEventArgs, with no sender
 * parameter.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Design;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts.Design
{
	public delegate void ButtonColumnClickHandler(ButtonColumnEventArgs e);
}
