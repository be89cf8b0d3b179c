// Stand-in for the Messenger event bus the game's scripts use (written from its callers): named
// events with 0, 1 or 2 arguments. In the default mode a broadcast that no listener takes throws,
// and so does a listener or broadcast of another signature; DONT_REQUIRE_LISTENER is silent.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public enum MessengerMode { DONT_REQUIRE_LISTENER, REQUIRE_LISTENER }

public class MessengerException : Exception {
	public MessengerException(string message) : base(message) { }
}

internal static class MessengerTable {
	internal static readonly Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

	internal static void Add(string name, Delegate listener) {
		Delegate old;
		events.TryGetValue(name, out old);
		if (old != null && old.GetType() != listener.GetType())
			throw new MessengerException("Listener for \"" + name + "\" has another signature than " + old.GetType().Name);
		events[name] = Delegate.Combine(old, listener);
	}

	internal static void Remove(string name, Delegate listener) {
		Delegate old;
		if (!events.TryGetValue(name, out old)) throw new MessengerException("Removing a listener of \"" + name + "\", which has none");
		if (old.GetType() != listener.GetType()) throw new MessengerException("Listener for \"" + name + "\" has another signature than " + old.GetType().Name);
		var rest = Delegate.Remove(old, listener);
		if (rest == null) events.Remove(name);
		else events[name] = rest;
	}

	internal static T Listeners<T>(string name, MessengerMode mode) where T : class {
		Delegate d;
		if (!events.TryGetValue(name, out d)) {
			if (mode == MessengerMode.REQUIRE_LISTENER) throw new MessengerException("Broadcasting \"" + name + "\" but no listener found");
			return null;
		}
		var listeners = d as T;
		if (listeners == null) throw new MessengerException("Broadcasting \"" + name + "\" with another signature than its listeners' " + d.GetType().Name);
		return listeners;
	}
}

public static class Messenger {
	public static void AddListener(string name, Callback handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, MessengerMode mode = MessengerMode.REQUIRE_LISTENER) {
		var listeners = MessengerTable.Listeners<Callback>(name, mode);
		if (listeners != null) listeners();
	}
}

public static class Messenger<T> {
	public static void AddListener(string name, Callback<T> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback<T> handler) { MessengerTable.Remove(name, handler); }
	public static void Broadcast(string name, T arg1, MessengerMode mode = MessengerMode.REQUIRE_LISTENER) {
		var listeners = MessengerTable.Listeners<Callback<T>>(name, mode);
		if (listeners != null) listeners(arg1);
	}
}

public static class Messenger<T, U> {
	public static void AddListener(string name, Callback<T, U> handler) { MessengerTable.Add(name, handler); }
	public static void RemoveListener(string name, Callback<T, U> handler) { MessengerTable.Remove(name, handler); }
	/// <summary>
	/// Unlike the other two Broadcast methods, this one takes no mode, so a two-argument broadcast
	/// with no listener always throws.
	/// </summary>
	public static void Broadcast(string name, T arg1, U arg2) {
		var listeners = MessengerTable.Listeners<Callback<T, U>>(name, MessengerMode.REQUIRE_LISTENER);
		if (listeners != null) listeners(arg1, arg2);
	}
}
