// Stand-in of the device's text input dialog (the name and code boxes): the console's next line is the text typed.
using System;
using UnityEngine;

/// <summary>
/// Shows the title, the hint and the current text, and hands the text the player typed to okAct. A
/// maxLength above 0 cuts the text to that many characters, as the dialog's field does.
/// </summary>
public class AndroidInputNameBox
{
	public string text = string.Empty;

	public static void Show(string text, string title, string content, Action<AndroidInputNameBox> okAct, int maxLength = 0)
	{
		AndroidInputNameBox box = new AndroidInputNameBox();
		box.text = text;
		Debug.Log(title + ": " + content + " [" + text + "]");
		Engine.TakeLine(delegate(string line)
		{
			if (maxLength > 0 && line.Length > maxLength)
			{
				line = line.Substring(0, maxLength);
			}
			box.text = line;
			okAct(box);
		});
	}
}
