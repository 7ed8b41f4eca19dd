// Stand-in for DevExpress namespaces that 011's files import but take nothing from: they are declared
// here, empty, so the imports resolve.
namespace DevExpress.Compression { }
namespace DevExpress.DataProcessing { }
namespace DevExpress.LookAndFeel { }
namespace DevExpress.Compatibility.System.Drawing { }
namespace DevExpress.Utils.Zip { }
namespace DevExpress.Utils.BatchUpdate { }
namespace DevExpress.Utils.Serializing { }
namespace DevExpress.Utils.Drawing { }
namespace DevExpress.Utils.Design { }
namespace DevExpress.Data.Browsing { }
namespace DevExpress.Data.Filtering { }
namespace DevExpress.Data.Utils { }
namespace DevExpress.Data.Native { }
namespace DevExpress.XtraPrinting.Native { }
namespace DevExpress.XtraEditors.Design.Internal { }
namespace DevExpress.XtraCharts.Commands { }
namespace DevExpress.XtraCharts.Modules { }
namespace DevExpress.XtraCharts.Designer.Selection { }
namespace DevExpress.XtraCharts.Designer.Native { }
