// Stand-in for the DevExpress.Utils enums the layout groups are set up with: text trimming and
// wrapping of a group caption, and where a group's expand button sits.
namespace DevExpress.Utils {
	public enum Trimming {
		Default,
		None,
		Character,
		Word,
		EllipsisCharacter,
		EllipsisWord,
		EllipsisPath
	}
	public enum WordWrap {
		Default,
		NoWrap,
		Wrap
	}
	public enum GroupElementLocation {
		Default,
		BeforeText,
		AfterText
	}
}
