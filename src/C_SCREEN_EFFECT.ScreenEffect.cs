using UnityEngine;

namespace C_SCREEN_EFFECT
{
	public enum CEffect
	{
		BossBomb,
	}

	/// <summary>
	/// Full-screen overlays, one per CEffect: pushed on with a fade in, popped off with a fade out.
	/// </summary>
	public class ScreenEffect : MonoBehaviour
	{
		public static ScreenEffect INSTANCE;

		public TweenUIAlpha[] effects;

		void Awake()
		{
			INSTANCE = this;
		}

		public void PushEffect(CEffect effect, float time, float alpha)
		{
			Fade(effect, 0f, alpha, time);
		}

		public void PopEffect(CEffect effect, float time, float alpha)
		{
			Fade(effect, alpha, 0f, time);
		}

		void Fade(CEffect effect, float from, float to, float time)
		{
			TweenUIAlpha tweener = effects[(int)effect];
			tweener.gameObject.SetActive(true);
			tweener.from = from;
			tweener.to = to;
			tweener.duration = time;
			tweener.ResetFactor();
			tweener.ResetStart();
			tweener.Play(true);
		}
	}
}
