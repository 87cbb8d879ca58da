using System;
using System.Collections.Generic;

namespace ElementSelection
{
	/// <summary>
	/// Passes values between the command browser and the ribbon browser: a value saved under a
	/// message goes to every handler subscribed to that message, in the order they subscribed.
	/// </summary>
	public static class Persistence
	{
		private static readonly Dictionary<string, List<Action<object>>> handlers = new Dictionary<string, List<Action<object>>>();

		public static void Subscribe(string message, Action<object> handler)
		{
			if (!handlers.TryGetValue(message, out List<Action<object>> list)) handlers[message] = list = new List<Action<object>>();
			list.Add(handler);
		}

		public static void Save(string message, object value)
		{
			if (handlers.TryGetValue(message, out List<Action<object>> list))
				foreach (Action<object> handler in list.ToArray()) handler(value);
		}
	}
}
