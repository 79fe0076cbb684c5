using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world, with PlayerPrefs in a file of its own.
/// </summary>
public abstract class WorldTest : IDisposable
{
	protected WorldTest ()
	{
		Host.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
	}

	public void Dispose ()
	{
		File.Delete(PlayerPrefs.path);
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// What the action writes to the console, Debug.Log among it.
	protected static string Logged (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	// A field that the Inspector would set, private ones too.
	protected static void Set (object script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
	}
}
