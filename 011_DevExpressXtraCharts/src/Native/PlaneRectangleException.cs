/*
 * Exception type with no message or data beyond System.Exception.
 */
using System;

namespace DevExpress.XtraCharts.Native {
	public class PlaneRectangleException : System.Exception {
		public PlaneRectangleException() : base() { 
		}
	}
}
