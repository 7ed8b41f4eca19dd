/*
 * Holds the draw options of a stock series, carrying its ShowOpenClose value. The internal
 * constructor copies the value from the view. CreateInstance and DeepClone carry it into clones.
 */
using DevExpress.XtraCharts.Native;
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
	public class StockDrawOptions: FinancialDrawOptions {
		StockType stockType;
		[
		Description("Gets or sets a value which indicates if \"open\" and \"close\" values should be shown in the Stock Series View when implementing custom drawing in the chart control.")
		]
		public StockType ShowOpenClose { get { return stockType; } set { stockType = value; } }
		internal StockDrawOptions(StockSeriesView view) : base(view) {
			stockType = view.ShowOpenClose;
		}
		protected StockDrawOptions() : base() { }
		protected override DrawOptions CreateInstance() {
			return new StockDrawOptions();
		}
		/// <summary>
		/// The stock type is copied only when the source is a StockDrawOptions; otherwise only the
		/// base options are.
		/// </summary>
		protected override void DeepClone(object obj) {
			base.DeepClone(obj);
			StockDrawOptions options = obj as StockDrawOptions;
			if(options != null)
				this.stockType = options.stockType;
		}
	}
}
