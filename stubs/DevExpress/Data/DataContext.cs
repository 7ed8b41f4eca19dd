// Stand-in for DevExpress.Data.Browsing.DataContext, the data-binding context a chart container
// hands out; nothing in the parts binds data through it.
namespace DevExpress.Data.Browsing {
	public class DataContext : System.IDisposable {
		public void Dispose() {
		}
	}
}
