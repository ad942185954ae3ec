// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenColor), which can't be had here. They run on
// real time, as NGUI's do by default, so a panel still grows while the game is paused.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, BounceIn, BounceOut }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1;
	protected float elapsed;

	protected void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		float factor = elapsed / duration;
		if (style == Style.PingPong)
		{
			factor %= 2;
			factor = factor > 1 ? 2 - factor : factor;
		}
		else if (factor >= 1)
		{
			factor = 1;
			enabled = false;
		}
		OnUpdate(method == Method.BounceIn ? 1 - BounceOut(1 - factor) : method == Method.BounceOut ? BounceOut(factor) : factor);
	}

	static float BounceOut(float t)
	{
		float[] ends = { 1 / 2.75f, 2 / 2.75f, 2.5f / 2.75f, 1 };
		float[] middles = { 0, 1.5f / 2.75f, 2.25f / 2.75f, 2.625f / 2.75f };
		float[] heights = { 0, 0.75f, 0.9375f, 0.984375f };
		int i = Array.FindIndex(ends, end => t < end);
		i = i < 0 ? 3 : i;
		return 7.5625f * (t - middles[i]) * (t - middles[i]) + heights[i];
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	// Scales the object from where it is to scale over duration seconds.
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}
}

// While enabled, the renderer's colour moves between from and to.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float factor)
	{
		gameObject.renderer.material.color = Color.Lerp(from, to, factor);
	}
}
