using System;

namespace GenericParameterSelect
{
	/// <summary>
	///
	/// LOG-LEVEL GUIDELINE 
	/// ********************
	///
	/// LOGLEVEL.OFF
	/// ************
	/// used to turn off logging
	/// no other log.Log calls should be used
	///
	/// LOGLEVEL.PANIC
	/// ****************
	/// usage :
	/// program crashes - AccessViolationException etc.
	/// -> user must contact dsv
	///
	/// LOGLEVEL.CRITICAL
	/// ******************
	/// usage :
	/// unknown / untracked error, which may affect the results
	/// --> user must contact dsv
	///
	/// LOGLEVEL.ERROR
	/// ***************
	/// usage :
	/// tracked errors / not possible operations
	/// --> user is informed about a problem
	///
	/// LOGLEVEL.WARNING
	/// ****************
	/// usage :
	/// errors not affecting the dataintegrity
	/// --> user is warned, that something s not optimal
	///
	/// LOGLEVEL.INFO
	/// ***************
	/// usage :
	/// information about things, the user probably wants to know
	///
	/// LOGLEVEL.DEBUG
	/// **************
	/// usage :
	/// less output from verbose, but more details than info, for problemsolving
	///
	/// LOGLEVEL.VERBOSE
	/// ***************
	/// usage :
	/// information about all program traffic
	/// -> use with care, since it generates huge amount of output - may slow down applicaiton significantly
	///
	/// LogLevel has to be defined globally to be able to turn on/off logging only once instead of everywhere.
	/// this should have no impact on 3rd party integrators when being used as enums.
	/// </summary>

	public enum LOGLEVEL { OFF, PANIC, CRITICAL, ERROR, WARNING, INFO, DEBUG, VERBOSE };

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface ILog
	{
		LOGLEVEL GetLogLevel();

		void Log(string text);

		void Log(LOGLEVEL loglevel, string text);
	}
}
