// The host of the demo screen: it plays an Android device, does the engine's part for
// PixtelDemoMain, prints each new page and reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The last page printed; Settle compares each new page against it, so an unchanged page is not
	/// printed again.
	/// </summary>
	private static string _shown;

	public static void Main()
	{
		EngineHost.platform = RuntimePlatform.Android;
		// Its Start runs during Settle's first Frame, which starts each live behaviour not yet
		// started.
		new GameObject("PixtelDemoMain").AddComponent<PixtelDemoMain>();
		Settle();
		string line;
		while (!EngineHost.isQuitting && (line = Console.ReadLine()) != null)
		{
			Run(line.Trim());
			Settle();
			// A back command holds Escape through one Settle, and releasing it here makes it a
			// single press instead of a held key.
			EngineHost.HoldKey(KeyCode.Escape, false);
		}
		Console.WriteLine(EngineHost.isQuitting ? "The application quit." : "Input ended.");
	}

	private static void Run(string command)
	{
		// Buttons are numbered from 1 in drawing order, the same numbering Page prints, so typing
		// 2 presses the second button listed.
		List<DrawnControl> buttons = EngineHost.drawn.Where(d => d.isButton).ToList();
		int number;
		if (int.TryParse(command, out number) && number >= 1 && number <= buttons.Count)
			EngineHost.PressButton(buttons[number - 1].text);
		else if (command.StartsWith("code ") && EngineHost.TypeOnKeyboard(command.Substring(5).Trim())) { }
		else if (command == "wait") EngineHost.Frame(1f);
		else if (command == "back") EngineHost.HoldKey(KeyCode.Escape);
		else if (command == "unfocus" || command == "focus") EngineHost.SendApplicationMessage("OnApplicationFocus", command == "focus");
		else if (command == "quit") Application.Quit();
		else Console.WriteLine("Commands: a button's number, code DIGITS (once the keyboard is open), wait, back, unfocus, focus, quit");
	}

	/// <summary>Runs a few frames, printing the page whenever it changes (a pass that drew nothing is skipped).</summary>
	private static void Settle()
	{
		// At most three frames run, and the loop stops early once the application is quitting.
		for (int i = 0; i < 3 && !EngineHost.isQuitting; i++)
		{
			EngineHost.Frame();
			if (EngineHost.drawn.Count == 0) continue;
			string page = Page();
			if (page != _shown) Console.WriteLine(page);
			_shown = page;
		}
	}

	private static string Page()
	{
		var text = new List<string> { "======== page ========" };
		// Boxes come first, with one indented line per non-blank text line; buttons follow, each
		// with its text joined onto one line by slashes.
		foreach (DrawnControl box in EngineHost.drawn.Where(d => !d.isButton)) text.AddRange(Lines(box.text).Select(l => "  " + l));
		int number = 0;
		foreach (DrawnControl button in EngineHost.drawn.Where(d => d.isButton))
			text.Add("[" + ++number + "]" + (button.enabled ? " " : " (disabled) ") + string.Join(" / ", Lines(button.text)));
		return string.Join(Environment.NewLine, text);
	}

	private static IEnumerable<string> Lines(string text)
	{
		// "  A\n\n B " gives "A" and "B": each line is trimmed and blank ones are dropped.
		return text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0);
	}
}
