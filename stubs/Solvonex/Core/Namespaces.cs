// Stand-in for Solvonex namespaces that 019's files import but use nothing from. A namespace exists
// only with a type in it, so each holds one empty internal marker.
namespace Solvonex.Utils { internal static class NamespaceMarker { } }
namespace Solvonex.Edits { internal static class NamespaceMarker { } }
namespace Solvonex.Helpers { internal static class NamespaceMarker { } }
namespace Solvonex.Enums { internal static class NamespaceMarker { } }
namespace Solvonex.Instruments { internal static class NamespaceMarker { } }
namespace Solvonex.Axis { internal static class NamespaceMarker { } }
