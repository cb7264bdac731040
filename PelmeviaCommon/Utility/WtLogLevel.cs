namespace Pelmevia.Utility
{
	/// <summary>
	/// Log levels. The code names the same severity in many spellings, so each name sits in a band
	/// of a hundred: 0 always, 100 fatal/error, 200 warning, 300 information, 400 debug, 500 trace.
	/// WaspLogger writes a line when the band of its level is not above the band of
	/// WaspLogger.LogLevel; within a band every name has its own value, so ToString() gives the
	/// name the caller wrote.
	/// </summary>
	public enum WtLogLevel
	{
		// always written
		always = 0,

		// fatal and error
		emerg = 100,
		Fatal,
		FatalError,
		Crit,
		ALERT,
		FAILURE,
		failure,
		ERROR,
		Error,
		Errors,
		error,
		ERR,
		Err,
		err,
		eError,
		logERROR,
		WT_LOG_ERROR,
		WERROR,

		// warning
		WARNING = 200,
		Warning,
		warning,
		warn,
		notice,

		// information
		INFO = 300,
		Info,
		info,
		inf,
		information,
		notification,
		COMMAND,
		Comm,
		OPERATIONS,
		NETWORK,
		WMINIMUM,
		DL0,

		// debug
		DEBUG = 400,
		Debug,
		debug,
		dbg,
		eDebug,
		vbg,
		verbose,
		DebugVerbose,
		DL3,

		// trace: everything
		Trace = 500,
		trace
	}
}
