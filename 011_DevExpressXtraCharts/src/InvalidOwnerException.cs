/*
 * Exception type that carries only a message, passed unchanged to the base Exception.
 */
using System;

namespace DevExpress.XtraCharts {
	#region Exceptions

	public class InvalidOwnerException : Exception {
		public InvalidOwnerException(string message) : base(message) { }
	}
	#endregion
}
