/*
 * Exception type whose only data is a caller-supplied message, passed straight to the base
 * Exception.
 */
using System;

namespace DevExpress.XtraCharts
{
	public class InvalidScaleTypeException : Exception 
	{
		public InvalidScaleTypeException(string message) : base(message)
		{
		}
	}
}
