/*
 * A title whose text starts as the subclass's DefaultText. The setter wraps a real change in
 * Changing and Changed notifications. The text counts for serialization only when it differs from
 * the default, and Assign copies the text from another Title.
 */
using System.ComponentModel;

namespace DevExpress.XtraCharts {
	public abstract class Title : TitleBase {
		string text;
		protected abstract string DefaultText { get; }
		[Category("Behavior")]
		[RefreshProperties(RefreshProperties.All)]
		[Description("Gets or sets the title's text."), Localizable(true)]
		public string Text {
			get { return text; }
			set {
				// String equality is ordinal, so setting the same value raises no notifications.
				if (value == text)
					return;
				Changing();
				text = value;
				Changed();
			}
		}
		protected Title(ChartElement obj) : base(obj) {
			text = DefaultText;
		}
		bool ShouldSerializeText() {
			return text != DefaultText;
		}
		protected internal override bool ShouldSerialize() {
			return base.ShouldSerialize() || ShouldSerializeText();
		}
		/// <summary>
		/// The text field is copied directly and not through the setter, so no text notifications
		/// fire; a source that is not a Title leaves the text unchanged.
		/// </summary>
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Title c = obj as Title;
			if (c == null)
				return;
			text = c.text;
		}
	}
}
