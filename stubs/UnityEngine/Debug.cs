// Stand-in for Unity's UnityEngine.Debug (not the engine): each log call prints one line to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + Text(message));
		}

		// Unity prints a null message as "Null".
		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
