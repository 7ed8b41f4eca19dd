// Example of the Asynchronizer library (008): a ctrlAsynchronizer runs one call of Square for each item
// of the command line, one at a time in the order given, and the example prints what OnExecutionFinished
// and OnError report, in the order they arrive. An item that is no number makes its call throw.
using System;
using System.Globalization;
using AsynchronizerLibrary;

namespace AsynchronizerExample
{
	class Program
	{
		private delegate double delSquare(string sItem);

		/// <summary>The call's work: the square of the item, read as a number.</summary>
		private static double Square(string sItem)
		{
			double dValue;
			if (!double.TryParse(sItem, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				throw new FormatException("\"" + sItem + "\" is no number");
			return dValue * dValue;
		}

		static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: AsynchronizerExample <number> [<number> ...]");
				return 2;
			}
			ctrlAsynchronizer asynchronizer = new ctrlAsynchronizer();
			asynchronizer.OnExecutionFinished += delegate(object oResult, object oState)
			{
				Console.WriteLine("finished {0}: square = {1}", oState, Convert.ToString(oResult, CultureInfo.InvariantCulture));
			};
			asynchronizer.OnError += delegate(string sMsg)
			{
				Console.WriteLine("error: " + sMsg);
			};
			foreach (string sItem in args)
				asynchronizer.StartAsyncMethod(new delSquare(Square), new object[] { sItem }, sItem, "Square " + sItem);
			asynchronizer.WaitForIdle();
			asynchronizer.Dispose();
			return 0;
		}
	}
}
