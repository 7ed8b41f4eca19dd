/*
 * Enumerates where an axis sits: Near = 0, Far = 1 or Zero = 2. The explicit values keep int casts
 * the same even if the members are reordered.
 */
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Web.UI;
using DevExpress.Data;
using DevExpress.Data.Browsing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	public enum AxisAlignment {
		Near = 0,
		Far = 1,
		Zero = 2
	}
}
