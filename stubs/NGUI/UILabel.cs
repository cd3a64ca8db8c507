// Stand-in of NGUI 2.x: UILabel (keeps its text; the console's `labels` command prints it).
using UnityEngine;

public class UILabel : UIWidget
{
	public string text { get; set; }

	public Color effectColor { get; set; }

	public UIFont font { get; set; }

	/// <summary>
	/// Size of the printed text in units of the font size: no font art is here, so each character is one unit wide
	/// (the longest line) and each line one unit high.
	/// </summary>
	public Vector2 relativeSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			string[] lines = text.Split('\n');
			int width = 0;
			foreach (string line in lines)
			{
				width = Mathf.Max(width, line.Length);
			}
			return new Vector2(width, lines.Length);
		}
	}
}
