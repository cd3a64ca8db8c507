using UnityEngine;

/// <summary>
/// The device's quit dialog: the answer "ok" (the console's next line on the device stand-in)
/// quits the game, any other answer cancels.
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
