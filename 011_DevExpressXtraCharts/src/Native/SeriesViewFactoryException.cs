/*
 * A plain exception type with the three usual constructors (none, message, and message plus inner
 * exception). It adds no data of its own.
 */
using System;

namespace DevExpress.XtraCharts.Native
{
	public class SeriesViewFactoryException : Exception {
		public SeriesViewFactoryException() {
		}
		public SeriesViewFactoryException(string message)
			: base(message) {
		}
		public SeriesViewFactoryException(string message, Exception innerException)
			: base(message, innerException) {
		}
	}
}
