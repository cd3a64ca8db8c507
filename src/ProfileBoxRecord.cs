using UnityEngine;

/// <summary>
/// A box's prize list, kept on its "UI/&lt;box&gt;_record" prefab: reward strings with their weights.
/// </summary>
public class ProfileBoxRecord : MonoBehaviour {
	public string[] rewards;
	public float[] weights;

	/// <summary>
	/// One reward string, drawn by weight.
	/// </summary>
	public string GetRewardStr()
	{
		RandomList<string> list = new RandomList<string>();
		for (int i = 0; i < rewards.Length; i++)
		{
			list.Add(weights[i], rewards[i]);
		}
		return list.RandomValue();
	}
}
