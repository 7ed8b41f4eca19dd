/*
 * Stores four pixel insets for a chart element. The public setters reject negatives, ignore
 * unchanged values, and wrap each assignment in Changing/Changed. The internal helpers and the
 * four-value constructor write the fields directly, without checks or notifications.
 * UpdateRectangle shrinks a rectangle by the insets, and ShouldSerialize reports whether any inset
 * is nonzero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Localization;
namespace DevExpress.XtraCharts {
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3",
		"System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class Padding : ChartElement {
		/// <summary>
		/// Raises padding to value only when it is smaller. Padding 3 with value 5 becomes 5 and
		/// returns true; padding 7 with value 5 stays 7 and returns false.
		/// </summary>
		static bool UpdatePaddingByValue(ref int padding, int value) {
			bool updated = padding < value;
			if (updated)
				padding = value;
			return updated;
		}
		/// <summary>
		/// Only positive values are added. A value of 0 or less leaves padding unchanged and
		/// returns false.
		/// </summary>
		static bool AddValueToPadding(ref int padding, int value) {
			bool updated = value > 0;
			if (updated)
				padding += value;
			return updated;
		}
		int left, top, right, bottom;
		[ DefaultValue(0),
		  Description("Gets or sets the distance (in pixels) between the left border of an XYDiagram element body and its edge.") ]
		public int Left {
			get { return left; }
			set {
				if (value < 0)
					throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectPadding));
				// Assigning the current value returns early, so no change notification is raised.
				if (value == left)
					return;
				Changing();
				left = value;
				Changed();
			}
		}
		[ DefaultValue(0),
		  Description("Gets or sets the distance (in pixels) between the top border of an XYDiagram element body and its edge.") ]
		public int Top {
			get { return top; }
			set {
				if (value < 0)
					throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectPadding));
				if (value == top)
					return;
				Changing();
				top = value;
				Changed();
			}
		}
		[ DefaultValue(0),
		  Description("Gets or sets the distance (in pixels) between the right border of an XYDiagram element body and its edge.") ]
		public int Right {
			get { return right; }
			set {
				if (value < 0)
					throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectPadding));
				if (value == right)
					return;
				Changing();
				right = value;
				Changed();
			}
		}
		[ DefaultValue(0),
		  Description("Gets or sets the distance (in pixels) between the bottom border of an XYDiagram element body and its edge.") ]
		public int Bottom {
			get { return bottom; }
			set {
				if (value < 0)
					throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectPadding));
				if (value == bottom)
					return;
				Changing();
				bottom = value;
				Changed();
			}
		}
		internal Padding(ChartElement owner) : base(owner) { }
		/// <summary>
		/// Assigns the fields directly, skipping the setters' negative check and notifications.
		/// </summary>
		internal Padding(int left, int top, int right, int bottom) {
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}
		protected override ChartElement CreateObjectForClone() {
			// The clone target is created without an owner.
			return new Padding(null);
		}
		internal bool ShouldSerialize() {
			return left != 0 || top != 0 || right != 0 || bottom != 0;
		}
		/// <summary>
		/// Each side is raised to at least value. All four helpers run because each result is
		/// computed separately before the OR. With sides 0,4,9,2 and value 5, the result is 5,5,9,5
		/// and the method returns true.
		/// </summary>
		internal bool UpdateByValue(int value) {
			bool leftUpdated = UpdatePaddingByValue(ref this.left, value),
				 topUpdated = UpdatePaddingByValue(ref this.top, value),
				 rightUpdated = UpdatePaddingByValue(ref this.right, value),
				 bottomUpdated = UpdatePaddingByValue(ref this.bottom, value);
			return leftUpdated || topUpdated || rightUpdated || bottomUpdated;
		}
		/// <summary>
		/// Only the other padding's positive sides are added, and the method returns true if any
		/// side grew.
		/// </summary>
		internal bool AddPadding(Padding padding) {
			bool leftUpdated = AddValueToPadding(ref this.left, padding.Left),
				 topUpdated = AddValueToPadding(ref this.top, padding.Top),
				 rightUpdated = AddValueToPadding(ref this.right, padding.Right),
				 bottomUpdated = AddValueToPadding(ref this.bottom, padding.Bottom);
			return leftUpdated || topUpdated || rightUpdated || bottomUpdated;
		}
		/// <summary>
		/// Offsets the origin by left/top and subtracts both insets from each size. For example,
		/// (10,20,100,50) with insets 5,2,3,4 becomes (15,22,92,44). Insets larger than the size
		/// give a negative width or height.
		/// </summary>
		internal Rectangle UpdateRectangle(Rectangle rect) {
			return new Rectangle(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Padding padding = obj as Padding;
			// A non-Padding source copies only the base state.
			if (padding == null)
				return;
			left = padding.left;
			top = padding.top;
			right = padding.right;
			bottom = padding.bottom;
		}
	}
}
