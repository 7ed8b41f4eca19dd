// Stand-in for the DevExpress.XtraLayout items: BaseLayoutItem, LayoutControlItem, EmptySpaceItem,
// LayoutControlGroup and its item collection, with the members the parts set. The items are
// stacked top to bottom by the LayoutControl that holds the root group (LayoutControl.cs).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils {
	/// <summary>Item margins in the DevExpress argument order: left, right, top, bottom.</summary>
	public struct Padding {
		public int Left, Right, Top, Bottom;
		public Padding(int left, int right, int top, int bottom) {
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}
	}
}

namespace DevExpress.XtraLayout {
	using Padding = DevExpress.XtraLayout.Utils.Padding;

	public enum SizeConstraintsType {
		Default,
		SupportHorzAlignment,
		Custom,
		Minimum
	}

	public abstract class BaseLayoutItem : Component, ISupportInitialize {
		string text = string.Empty;
		bool textVisible = true;
		Padding padding = new Padding(2, 2, 2, 2);
		Padding spacing = new Padding(0, 0, 0, 0);
		int initCount;
		internal LayoutControlGroup ParentGroup;
		internal Rectangle Bounds;

		public string Name { get; set; }
		/// <summary>
		/// Location and Size are only stored: this stub stacks items top to bottom across the full
		/// width, while DevExpress places each item at its Location with its Size.
		/// </summary>
		public Point Location { get; set; }
		public Size Size { get; set; }
		public Size TextSize { get; set; }
		public string Text {
			get { return text; }
			set { text = value; Changed(); }
		}
		public bool TextVisible {
			get { return textVisible; }
			set { textVisible = value; Changed(); }
		}
		public Padding Padding {
			get { return padding; }
			set { padding = value; Changed(); }
		}
		public Padding Spacing {
			get { return spacing; }
			set { spacing = value; Changed(); }
		}
		public void BeginInit() {
			initCount++;
		}
		public void EndInit() {
			if(initCount > 0)
				initCount--;
			Changed();
		}

		internal virtual LayoutControl Owner {
			get { return ParentGroup != null ? ParentGroup.Owner : null; }
		}
		internal bool Initializing {
			get { return initCount > 0 || (ParentGroup != null && ParentGroup.Initializing); }
		}
		/// <summary>A change is laid out at once unless this item or a group above it is being initialised.</summary>
		protected void Changed() {
			LayoutControl owner = Owner;
			if(owner != null && !Initializing)
				owner.DoLayout();
		}
		/// <summary>Places the item at the given position; returns the height it takes (0 while hidden).</summary>
		internal abstract int Arrange(LayoutControl owner, int x, int y, int width, bool visible);
		internal virtual void Detach(LayoutControl owner) {
		}
		/// <summary>
		/// Moves this item next to baseItem in baseItem's group (Top/Left: before it, Bottom/Right: after it).
		/// An item can't be moved beside itself or beside an item it holds: then nothing moves and false is returned.
		/// </summary>
		public bool Move(BaseLayoutItem baseItem, DevExpress.XtraLayout.Utils.InsertType insertType) {
			LayoutControlGroup target = baseItem != null ? baseItem.ParentGroup : null;
			for(BaseLayoutItem item = baseItem; item != null; item = item.ParentGroup)
				if(item == this)
					return false;
			if(target == null)
				return false;
			if(ParentGroup != null)
				ParentGroup.Items.Remove(this);
			int index = target.Items.IndexOf(baseItem);
			// With every item stacked, Left and Right only mean before and after here; DevExpress
			// puts the item beside baseItem in the same row.
			if(insertType == DevExpress.XtraLayout.Utils.InsertType.Bottom || insertType == DevExpress.XtraLayout.Utils.InsertType.Right)
				index++;
			target.Items.Insert(index, this);
			return true;
		}
	}

	public class EmptySpaceItem : BaseLayoutItem {
		/// <summary>Takes no room in the top-to-bottom stack; the rest of the control stays empty anyway.</summary>
		internal override int Arrange(LayoutControl owner, int x, int y, int width, bool visible) {
			Bounds = Rectangle.Empty;
			return 0;
		}
	}

	public class LayoutControlItem : BaseLayoutItem {
		Control control;
		public SizeConstraintsType SizeConstraintsType { get; set; }
		public Size MaxSize { get; set; }
		public Size MinSize { get; set; }
		public Control Control {
			get { return control; }
			set { control = value; Changed(); }
		}

		internal override int Arrange(LayoutControl owner, int x, int y, int width, bool visible) {
			if(control == null || !visible) {
				if(control != null)
					control.Visible = false;
				Bounds = Rectangle.Empty;
				return 0;
			}
			if(control.Parent != owner)
				owner.Controls.Add(control);
			int textWidth = 0;
			if(TextVisible && Text.Trim().Length > 0)
				textWidth = TextRenderer.MeasureText(Text, owner.Font).Width + 5;
			int controlWidth = Math.Max(0, width - Padding.Left - Padding.Right - textWidth);
			int height = PreferredHeight(controlWidth);
			control.SetBounds(x + Padding.Left + textWidth, y + Padding.Top, controlWidth, height);
			control.Visible = true;
			Bounds = new Rectangle(x, y, width, height + Padding.Top + Padding.Bottom);
			return Bounds.Height;
		}

		/// <summary>
		/// Custom and Minimum constraints fix the height between MinSize and MaxSize (0 = open); a label is as high
		/// as its text wrapped to the width; any other control keeps its own height.
		/// </summary>
		int PreferredHeight(int width) {
			int height = control.Height;
			if(control is Label && !((Label)control).AutoSize)
				height = TextRenderer.MeasureText(control.Text, control.Font, new Size(Math.Max(1, width), 0), TextFormatFlags.WordBreak).Height + 4;
			// Only the heights of MinSize and MaxSize are applied, and the control always takes
			// the full width; DevExpress constrains the width as well.
			if(SizeConstraintsType == SizeConstraintsType.Custom || SizeConstraintsType == SizeConstraintsType.Minimum) {
				height = Math.Max(height, MinSize.Height);
				if(MaxSize.Height > 0)
					height = Math.Min(height, MaxSize.Height);
			}
			return height;
		}

		internal override void Detach(LayoutControl owner) {
			if(control != null && owner != null && control.Parent == owner)
				owner.Controls.Remove(control);
		}
	}

	public class LayoutGroupItemCollection : IEnumerable {
		readonly LayoutControlGroup group;
		readonly ArrayList items = new ArrayList();
		internal LayoutGroupItemCollection(LayoutControlGroup group) {
			this.group = group;
		}
		public int Count { get { return items.Count; } }
		public BaseLayoutItem this[int index] { get { return (BaseLayoutItem)items[index]; } }
		public void Add(BaseLayoutItem item) {
			item.ParentGroup = group;
			items.Add(item);
			group.ItemsChanged();
		}
		public void AddRange(BaseLayoutItem[] newItems) {
			foreach(BaseLayoutItem item in newItems) {
				item.ParentGroup = group;
				items.Add(item);
			}
			group.ItemsChanged();
		}
		internal void Clear() {
			items.Clear();
		}
		internal int IndexOf(BaseLayoutItem item) {
			return items.IndexOf(item);
		}
		internal void Remove(BaseLayoutItem item) {
			items.Remove(item);
			item.ParentGroup = null;
			group.ItemsChanged();
		}
		internal void Insert(int index, BaseLayoutItem item) {
			item.ParentGroup = group;
			items.Insert(index, item);
			group.ItemsChanged();
		}
		public IEnumerator GetEnumerator() {
			return items.GetEnumerator();
		}
	}

	/// <summary>
	/// A group draws a caption (image, expand button, text) while its text is visible and stacks its
	/// items below it while expanded. Hidden text and collapsed together hide the group.
	/// </summary>
	public class LayoutControlGroup : BaseLayoutItem {
		const int ExpandButtonSize = 11;
		readonly LayoutGroupItemCollection items;
		readonly AppearanceObject appearanceGroup = new AppearanceObject();
		bool expanded = true;
		bool groupBordersVisible = true;
		bool expandButtonVisible;
		Image captionImage;
		bool captionImageVisible = true;
		internal LayoutControl RootOwner;
		internal Rectangle CaptionBounds;
		internal Rectangle ExpandButtonBounds;

		public LayoutControlGroup() {
			items = new LayoutGroupItemCollection(this);
			Padding = new Padding(5, 5, 5, 5);
		}
		public LayoutGroupItemCollection Items { get { return items; } }
		public AppearanceObject AppearanceGroup { get { return appearanceGroup; } }
		public int Count { get { return items.Count; } }
		/// <summary>
		/// The index is only stored, and only CaptionImage is drawn here, whereas DevExpress takes
		/// the image at this index from the layout control's image list.
		/// </summary>
		public int CaptionImageIndex { get; set; }
		public GroupElementLocation ExpandButtonLocation { get; set; }
		public bool Expanded {
			get { return expanded; }
			set { expanded = value; Changed(); }
		}
		public bool GroupBordersVisible {
			get { return groupBordersVisible; }
			set { groupBordersVisible = value; Changed(); }
		}
		public bool ExpandButtonVisible {
			get { return expandButtonVisible; }
			set { expandButtonVisible = value; Changed(); }
		}
		public Image CaptionImage {
			get { return captionImage; }
			set { captionImage = value; Changed(); }
		}
		public bool CaptionImageVisible {
			get { return captionImageVisible; }
			set { captionImageVisible = value; Changed(); }
		}

		public LayoutControlItem AddItem() {
			LayoutControlItem item = new LayoutControlItem();
			items.Add(item);
			return item;
		}
		public LayoutControlItem AddItem(string text, Control control) {
			LayoutControlItem item = new LayoutControlItem();
			item.Text = text;
			item.Control = control;
			items.Add(item);
			return item;
		}
		public LayoutControlGroup AddGroup() {
			LayoutControlGroup group = new LayoutControlGroup();
			items.Add(group);
			return group;
		}
		public void Clear() {
			Detach(Owner);
			items.Clear();
			Changed();
		}

		internal override LayoutControl Owner {
			get { return RootOwner != null ? RootOwner : base.Owner; }
		}
		internal void ItemsChanged() {
			Changed();
		}
		public event MouseEventHandler MouseDown;
		internal void RaiseMouseDown(MouseEventArgs e) {
			if(MouseDown != null)
				MouseDown(this, e);
		}
		internal Font CaptionFont(LayoutControl owner) {
			return appearanceGroup.Font != null ? appearanceGroup.Font : owner.Font;
		}
		bool CaptionShown {
			// The caption follows TextVisible alone here; DevExpress also hides the caption,
			// together with the border, when GroupBordersVisible is false.
			get { return TextVisible; }
		}
		bool BorderShown {
			get { return CaptionShown && groupBordersVisible; }
		}

		internal override int Arrange(LayoutControl owner, int x, int y, int width, bool visible) {
			bool shown = visible && (CaptionShown || expanded);
			x += Spacing.Left;
			y += Spacing.Top;
			width -= Spacing.Left + Spacing.Right;
			int height = 0;
			CaptionBounds = Rectangle.Empty;
			ExpandButtonBounds = Rectangle.Empty;
			if(shown && CaptionShown) {
				int captionHeight = CaptionFont(owner).Height + 8;
				if(captionImage != null && captionImageVisible)
					captionHeight = Math.Max(captionHeight, captionImage.Height + 4);
				CaptionBounds = new Rectangle(x, y, width, captionHeight);
				if(expandButtonVisible) {
					int bx = ExpandButtonLocation == GroupElementLocation.AfterText ? x + width - ExpandButtonSize - 4 : x + 4;
					ExpandButtonBounds = new Rectangle(bx, y + (captionHeight - ExpandButtonSize) / 2, ExpandButtonSize, ExpandButtonSize);
				}
				height = captionHeight;
			}
			// Without caption and border the group is a plain stack: no border, no padding.
			int border = BorderShown ? 1 : 0;
			Padding padding = BorderShown ? Padding : new Padding(0, 0, 0, 0);
			bool itemsShown = shown && expanded;
			int itemY = y + height + (itemsShown ? padding.Top : 0);
			int itemX = x + border + padding.Left;
			int itemWidth = width - 2 * border - padding.Left - padding.Right;
			foreach(BaseLayoutItem item in items)
				itemY += item.Arrange(owner, itemX, itemY, itemWidth, itemsShown);
			if(!shown) {
				Bounds = Rectangle.Empty;
				return 0;
			}
			height = itemY - y + (itemsShown ? padding.Bottom : 0) + border;
			Bounds = new Rectangle(x, y, width, height);
			return height + Spacing.Top + Spacing.Bottom;
		}

		internal override void Detach(LayoutControl owner) {
			foreach(BaseLayoutItem item in items)
				item.Detach(owner);
		}

		/// <summary>Draws the border, caption and expand button of this group and of the groups inside it.</summary>
		internal void Paint(LayoutControl owner, Graphics g) {
			if(Bounds.IsEmpty)
				return;
			if(BorderShown) {
				using(Pen pen = new Pen(SystemColors.ControlDark))
					g.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
			}
			if(!CaptionBounds.IsEmpty) {
				using(Brush back = new SolidBrush(SystemColors.ControlLight))
					g.FillRectangle(back, CaptionBounds);
				int tx = CaptionBounds.X + 4;
				if(!ExpandButtonBounds.IsEmpty) {
					g.FillRectangle(Brushes.White, ExpandButtonBounds);
					g.DrawRectangle(Pens.Gray, ExpandButtonBounds);
					int my = ExpandButtonBounds.Y + ExpandButtonSize / 2;
					g.DrawLine(Pens.Black, ExpandButtonBounds.X + 2, my, ExpandButtonBounds.Right - 2, my);
					if(!expanded) {
						int mx = ExpandButtonBounds.X + ExpandButtonSize / 2;
						g.DrawLine(Pens.Black, mx, ExpandButtonBounds.Y + 2, mx, ExpandButtonBounds.Bottom - 2);
					}
					if(ExpandButtonLocation != GroupElementLocation.AfterText)
						tx = ExpandButtonBounds.Right + 4;
				}
				if(captionImage != null && captionImageVisible) {
					g.DrawImage(captionImage, tx, CaptionBounds.Y + (CaptionBounds.Height - captionImage.Height) / 2, captionImage.Width, captionImage.Height);
					tx += captionImage.Width + 4;
				}
				Rectangle textBounds = new Rectangle(tx, CaptionBounds.Y, Math.Max(0, CaptionBounds.Right - tx), CaptionBounds.Height);
				// Only the font is taken from AppearanceGroup, and the text is drawn in the
				// control's ForeColor, whereas DevExpress also applies the appearance's colours.
				TextRenderer.DrawText(g, Text, CaptionFont(owner), textBounds, owner.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
			foreach(BaseLayoutItem item in items) {
				if(item is LayoutControlGroup)
					((LayoutControlGroup)item).Paint(owner, g);
				else if(item is LayoutControlItem && !item.Bounds.IsEmpty && item.TextVisible && item.Text.Trim().Length > 0)
					TextRenderer.DrawText(g, item.Text, owner.Font, new Point(item.Bounds.X + item.Padding.Left, item.Bounds.Y + item.Padding.Top + 2), owner.ForeColor);
			}
		}

		/// <summary>Finds the group whose expand button lies under the point.</summary>
		internal LayoutControlGroup HitExpandButton(Point pt) {
			if(ExpandButtonBounds.Contains(pt))
				return this;
			foreach(BaseLayoutItem item in items) {
				LayoutControlGroup group = item as LayoutControlGroup;
				LayoutControlGroup hit = group != null ? group.HitExpandButton(pt) : null;
				if(hit != null)
					return hit;
			}
			return null;
		}
	}
}
