using UnityEngine;

namespace CAPABILITY
{
	/// <summary>
	/// Coins and gems on the menu's UI: Show and ShowJewel fly them from the middle to the money in
	/// the top bar, the Fall variants rain them down the screen. Each piece goes after its flight.
	/// </summary>
	public class GoldEffect : MonoBehaviour
	{
		public Transform goldSample;
		public Transform jewelSample;
		public Transform goldTarget;
		public Transform jewelTarget;

		private const float flyTime = 0.6f;
		private const float fallTime = 1.2f;
		private const float fallHeight = 400f;

		public void Show(int count)
		{
			Fly(goldSample, goldTarget, count);
		}

		public void ShowJewel(int count)
		{
			Fly(jewelSample, jewelTarget, count);
		}

		public void ShowGoldFall(int count)
		{
			Fall(goldSample, count);
		}

		public void ShowJewelFall(int count)
		{
			Fall(jewelSample, count);
		}

		private void Fly(Transform sample, Transform target, int count)
		{
			for (int i = 0; i < count; i++)
			{
				Vector3 from = new Vector3(Random.Range(-60f, 60f), Random.Range(-60f, 60f), 0f);
				Spawn(sample, from, target.localPosition, flyTime, i * 0.03f);
			}
		}

		private void Fall(Transform sample, int count)
		{
			for (int i = 0; i < count; i++)
			{
				float x = Random.Range(-500f, 500f);
				Spawn(sample, new Vector3(x, fallHeight, 0f), new Vector3(x, -fallHeight, 0f), fallTime, Random.Range(0f, 0.5f));
			}
		}

		private void Spawn(Transform sample, Vector3 from, Vector3 to, float duration, float delay)
		{
			Transform piece = Instantiate(sample) as Transform;
			piece.parent = transform;
			piece.localPosition = from;
			piece.localScale = Vector3.one;
			piece.gameObject.SetActive(true);

			TweenPosition tween = piece.gameObject.AddComponent<TweenPosition>();
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.delay = delay;
			tween.ResetStart();
			tween.ResetFactor();
			tween.Play(true);

			piece.gameObject.AddComponent<DestroySelf>().destroyTime = delay + duration;
		}
	}
}
