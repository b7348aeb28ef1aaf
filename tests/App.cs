using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the app as the player does, with the static state of a new process.
/// </summary>
static class App
{
	/// <summary>
	/// The scripts' static fields as their initializers leave them, read before the app first runs.
	/// </summary>
	private static readonly Dictionary<FieldInfo, object> initial = typeof(GUIManager).Assembly.GetTypes()
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral).ToDictionary(field => field, field => field.GetValue(null));

	/// <summary>
	/// A first launch, on an empty settings folder; the tutorial is off unless the settings turn it on.
	/// </summary>
	public static GUIManager Launch(Action<Configuration> settings = null)
	{
		Fresh(clearSettings: true);
		Global.Configuration.ShowTutorial = false;
		settings?.Invoke(Global.Configuration);
		Global.Configuration.Save();
		return Relaunch();
	}

	/// <summary>
	/// The next launch, on the settings saved so far.
	/// </summary>
	public static GUIManager Relaunch()
	{
		Fresh();
		Scene.Build();
		Engine.Frame(Program.FrameStep);
		Run();
		return GUIManager.Instance;
	}

	/// <summary>
	/// Gives the scripts' static fields new initial values, as a new process has them, so Global loads its settings again.
	/// </summary>
	public static void Fresh(bool clearSettings = false)
	{
		string folder = Path.Combine(Path.GetTempPath(), "PlantEN.Tests");
		if (clearSettings && Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			field.Key.SetValue(null, field.Value == null || field.Key.FieldType.IsValueType ? field.Value : Activator.CreateInstance(field.Value.GetType()));
		}
		Engine.Reset();
	}

	/// <summary>
	/// Runs the player's commands; fails when a message logged an exception.
	/// </summary>
	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
		Assert.Null(Engine.Log.FirstOrDefault(line => line.StartsWith("Exception")));
	}

	public static int Count(string logged)
	{
		return Engine.Log.Count(line => line.StartsWith(logged));
	}
}
