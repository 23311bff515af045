// The start: loads HomeScene, then reads commands from standard input, one a line, and prints a status line after each:
//   <handler> [int]   sent to the active objects that have it, as a button does (OnNewGameClick, OnItemClick 2, ...)
//   key <KeyCode>     pressed for one frame (key Escape)
//   wait <seconds>    frames go on
// It ends at the end of input, or when the game asks to quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Setup ();
		Scenes.Load (Const.HOME_SCENE_NAME);
		Engine.Step (Scenes.Frame);
		Console.WriteLine (Scenes.Status ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try {
				if (words [0] == "wait") {
					Scenes.Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
				} else if (words [0] == "key") {
					Input.Press ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
					Engine.Step (Scenes.Frame);
				} else if (Scenes.Send (words [0], words.Skip (1).Select (w => (object)int.Parse (w)).ToArray ()) == 0) {
					Console.WriteLine ("no active object has " + words [0]);
				} else {
					Engine.Step (Scenes.Frame);
				}
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine (Scenes.Status ());
			foreach (string url in Application.openedUrls)
				Console.WriteLine ("opened " + url);
			Application.openedUrls.Clear ();
		}
		if (Application.quitRequested)
			Console.WriteLine ("the game asked to quit");
	}
}
