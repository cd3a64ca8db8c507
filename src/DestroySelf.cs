using UnityEngine;

/// <summary>
/// Destroys the GameObject after destroyTime scaled seconds; paused time does not count.
/// </summary>
public class DestroySelf : MonoBehaviour {
	
	float timer = 0;
	public float destroyTime = 0.2f;
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer >=destroyTime){
			Destroy(gameObject);
		}
	}
}
