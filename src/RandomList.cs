using System.Collections.Generic;

/// <summary>
/// Values drawn at random with the weights they were added with.
/// </summary>
public class RandomList<T> {
	List<float> weights = new List<float>();
	List<T> values = new List<T>();
	float total = 0f;

	public RandomList<T> Add(float weight, T value)
	{
		weights.Add(weight);
		values.Add(value);
		total += weight;
		return this;
	}

	public T RandomValue()
	{
		float r = UnityEngine.Random.Range(0f, total);
		for (int i = 0; i < values.Count - 1; i++)
		{
			if (r < weights[i])
			{
				return values[i];
			}
			r -= weights[i];
		}
		return values[values.Count - 1];
	}
}
