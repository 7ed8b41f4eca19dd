// Stand-in for DevExpress.XtraLayout.SplitterItem and DevExpress.XtraLayout.Utils.InsertType. In the
// top-to-bottom stack of the LayoutControl stand-in a splitter, like an empty space item, takes no room.
namespace DevExpress.XtraLayout.Utils {
	public enum InsertType {
		Left,
		Right,
		Top,
		Bottom
	}
}

namespace DevExpress.XtraLayout {
	public class SplitterItem : EmptySpaceItem {
	}
}
