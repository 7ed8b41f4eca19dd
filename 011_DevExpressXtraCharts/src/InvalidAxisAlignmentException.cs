/*
 * Exception for a rejected axis alignment, carrying only a message.
 */
using System;

namespace DevExpress.XtraCharts {
	public class InvalidAxisAlignmentException : Exception {
		public InvalidAxisAlignmentException(string message) : base(message) {
		}
	}
}
