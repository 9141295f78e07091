using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and reset engine and stand-in state, and sees the logs.
/// </summary>
public abstract class EngineTest
{
	protected readonly List<string> logs = new List<string>();

	protected EngineTest()
	{
		EngineHost.Reset();
		PlayGameServices.Clear();
		PXInapp.reset();
		PXInapp.SetNextOutcome(-4);
		PXInapp.AcceptCode(null);
		Application.logMessageReceived += (condition, stackTrace, type) => logs.Add(type + ": " + condition);
	}

	protected static string[] Drawn(bool buttons)
	{
		return EngineHost.drawn.Where(d => d.isButton == buttons).Select(d => d.text).ToArray();
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame(seconds);
	}
}
