using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraCharts.Extensions;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts {
}
