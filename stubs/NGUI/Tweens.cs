// Stand-in for NGUI: tweens. Play state and progress advance by Time.deltaTime / duration, linear.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private bool m_forward = true;
	private float m_factor;

	public void Play(bool forward)
	{
		m_forward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		m_factor = m_forward ? 0f : 1f;
		Sample(m_factor);
	}

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		m_factor += m_forward ? step : -step;
		bool done = m_forward ? m_factor >= 1f : m_factor <= 0f;
		m_factor = Mathf.Clamp01(m_factor);
		Sample(m_factor);
		if (done)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null)
			t = go.AddComponent<T>();
		t.duration = duration;
		t.m_forward = true;
		t.m_factor = 0f;
		t.enabled = true;
		return t;
	}

	protected void Finish()
	{
		Sample(1f);
		enabled = false;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

// tweens the color of the widget on its GameObject
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>
	/// Only a UIWidget on this GameObject is tinted here, and nothing happens without one; NGUI's
	/// TweenColor can also tint a renderer's material or a light.
	/// </summary>
	protected override void Sample(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
			w.color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor t = Begin<TweenColor>(go, duration);
		UIWidget w = go.GetComponent<UIWidget>();
		t.from = w != null ? w.color : t.to;
		t.to = color;
		if (duration <= 0f)
			t.Finish();
		return t;
	}
}
