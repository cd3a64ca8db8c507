// Stand-in of the Unity player: builds the first scene, runs about 30 frames a second until Application.Quit and takes console commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static class Player
{
	static readonly Queue<string> input = new Queue<string>();

	static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "nodecanvas")
		{
			ParadoxNotion.Host.Run();
			return;
		}
		Thread reader = new Thread(Read);
		reader.IsBackground = true;
		reader.Start();
		Scenes.Build("first");
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		for (long n = 1; !Engine.quit; n++)
		{
			while (true)
			{
				string line;
				lock (input)
				{
					if (input.Count == 0)
						break;
					line = input.Dequeue();
				}
				try
				{
					Command(line);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			double now = clock.Elapsed.TotalSeconds;
			Engine.Step(1, (float)Math.Min(now - last, 1.0 / 3));
			last = now;
			// Pacing is measured from the start of the run, not from the last frame: frame 60 is
			// due at 2 s, so a late frame gets no sleep and later frames sleep less until the loop
			// is back on time.
			double wait = n / 30.0 - clock.Elapsed.TotalSeconds;
			if (wait > 0)
				Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
	}

	// Console lines; at the end of input the player goes on running.
	static void Read()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
			lock (input)
				input.Enqueue(line);
	}

	static void Command(string line)
	{
		if (Engine.LineWanted)
		{
			Engine.Type(line);
			return;
		}
		string[] p = line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length >= 3 && p[0] == "send")
		{
			GameObject go = GameObject.Find(p[1]);
			if (go == null)
				Debug.Log("No active object " + p[1]);
			else if (go.GetComponent<ActivityMessage>() != null)
				Debug.Log(p[1] + " takes the device's answers, not taps");
			else
				go.SendMessage(p[2], p.Length > 3 ? p[3] : null);
		}
		else if (p.Length == 1 && p[0] == "back")
			Engine.Back();
		else if (p.Length == 1 && p[0] == "labels")
			Labels();
		else if (p.Length == 1 && p[0] == "quit")
			Application.Quit();
		else
			Debug.Log("Commands: send <object path> <method> [value] | back | labels | quit");
	}

	// The text of every active UILabel, with its object's path: what the screen shows.
	static void Labels()
	{
		foreach (Component c in Engine.components.ToArray())
		{
			if (c.GetType().Name != "UILabel" || !((Behaviour)c).enabled || !c.gameObject.activeInHierarchy)
				continue;
			string path = c.name;
			for (Transform t = c.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			PropertyInfo text = c.GetType().GetProperty("text");
			Debug.Log(path + ": " + text.GetValue(c));
		}
	}
}
