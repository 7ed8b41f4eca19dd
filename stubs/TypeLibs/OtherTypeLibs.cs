// Stand-in for the host's smaller COM type libraries: STDGUITYPELIBLib (the standard GUI layout),
// CWBASEINTERFACESLib (the module provider) and CWBasicTypes (only imported by the parts).
// Written from the parts' calls: only the members they call or implement.
namespace STDGUITYPELIBLib
{
	public interface ISTDGUIModuleLayoutCB
	{
		void Layout();
		void ReleaseLayout();
	}

	public interface ISTDGUIModuleLayout
	{
		void SetLayout(int lLabelWidth, int lValueWidth, int lUnitWidth);
		void SetLayoutCallback(ISTDGUIModuleLayoutCB pCallback);
		void GetDimension(out int lLabelWidth, out int lValueWidth, out int lUnitWidth, out int lHeight);
		void ReleaseLayout();
	}
}

namespace CWBASEINTERFACESLib
{
	public interface ISDKModuleProvider
	{
		object GetSDKModuleInterface();
	}
}

namespace CWBasicTypes
{
	/// <summary>The parts only import this namespace; a namespace needs one type to exist.</summary>
	internal static class NamespaceMarker
	{
	}
}

// Namespaces that 013's CDiagnosticData.cs only imports.
namespace SDKControlWrapper { internal static class NamespaceMarker { } }
namespace SectNodeEdit { internal static class NamespaceMarker { } }
namespace CWEDIT { internal static class NamespaceMarker { } }
namespace CWShared { internal static class NamespaceMarker { } }
namespace TECO_Exec_Defs { internal static class NamespaceMarker { } }

// Namespace that 020's LogbookModule.cs only imports (the comm server services of its base handler).
namespace WelleTro.Welnevan.BaseHandler.Services.CommServerServices { internal static class NamespaceMarker { } }
