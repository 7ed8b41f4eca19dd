/*
 * Supplies fixed English display strings for the logbook module: the names of five logbooks and
 * views, and the unit sign for hours, each returned as a constant through a read-only static
 * property.
 */
namespace WelleTro.Welnevan.SDKModule.LogbookModule.Properties
{
	/// <summary>
	/// The module's strings: the logbook names and the hour unit.
	/// </summary>
	internal class Resources
	{
		internal static string labelText_workingHours { get { return "Working hours"; } }
		internal static string labelText_everRunupHistory { get { return "Run-up history"; } }
		internal static string labelText_systemLogbook { get { return "System logbook"; } }
		internal static string labelText_signallogbook { get { return "Signal logbook"; } }
		internal static string labelText_opTimeSimulation { get { return "Operating time simulation"; } }
		internal static string unitText_hour { get { return "h"; } }
	}
}
