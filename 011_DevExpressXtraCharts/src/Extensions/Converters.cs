using System.Resources;
using System.Xml.Serialization;
using DevExpress.Data;
using DevExpress.Utils.Zip;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts.Extensions {
}
