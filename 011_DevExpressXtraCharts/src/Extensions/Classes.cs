using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.Xml.Serialization;
using DevExpress.DataProcessing;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraEditors.Design.Internal;
namespace DevExpress.XtraCharts.Extensions {
}
