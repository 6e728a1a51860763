// Stand-in for Unity's UnityEngine.Debug: log lines to the console (errors and exceptions to standard error).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// A null message prints a blank line here; Unity logs "Null".
		/// </summary>
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		// Also kept in EngineHost.exceptions, so that a host or a test sees what the scripts threw.
		public static void LogException(Exception exception)
		{
			EngineHost.exceptions.Add(exception);
			Console.Error.WriteLine("Exception: " + exception);
		}
	}
}
