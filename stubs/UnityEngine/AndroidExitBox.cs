// Stand-in of the device's quit dialog: the console's next line is the answer.
using UnityEngine;

/// <summary>
/// The answer "ok" quits the game, any other answer cancels.
/// </summary>
public class AndroidExitBox
{
	public static void Show()
	{
		Debug.Log("确定退出游戏吗? (ok / cancel)");
		Engine.TakeLine(delegate(string line)
		{
			if (line.Trim().ToLower() == "ok")
			{
				Application.Quit();
			}
		});
	}
}
