/*
 * Declares an interface with one read-only boolean, CanMouseDown. Implementers decide how the
 * value is computed, and the interface holds no state and no other members.
 */
using System.CodeDom;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Printing;
using AxisBase = DevExpress.XtraCharts.AxisBase;
namespace DevExpress.XtraCharts.Design {
	public interface IMouseValidator {
		bool CanMouseDown { get; }
	}
}
