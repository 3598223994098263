// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, EventDelegate): a tiny own replacement; no NGUI here.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in a tween's finished list.</summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public void Execute()
	{
		if (callback != null) callback();
	}
}

/// <summary>
/// Base of the tweens: runs while enabled, moving its factor from 0 to 1 over <see cref="duration"/>
/// seconds of game time and applying the curve's value as the amount between from and to.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor = 0f;
	float direction = 1f;

	/// <summary>Plays toward the end value (from where the factor stands) and enables the tween.</summary>
	public void PlayForward()
	{
		direction = 1f;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start and shows the start value.</summary>
	public void ResetToBeginning()
	{
		factor = 0f;
		direction = 1f;
		Sample(factor);
	}

	/// <summary>Adds a callback run each time a once-tween ends (added again on every call).</summary>
	public void AddOnFinished(EventDelegate.Callback callback)
	{
		onFinished.Add(new EventDelegate(callback));
	}

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += step * direction;

		if (style == Style.Once)
		{
			if (factor >= 1f)
			{
				factor = 1f;
				Sample(factor);
				enabled = false;
				foreach (EventDelegate d in new List<EventDelegate>(onFinished))
					d.Execute();
				return;
			}
		}
		else if (style == Style.Loop)
		{
			if (factor > 1f)
				factor -= (float)System.Math.Floor(factor);
		}
		else
		{
			// Ping-pong: bounce off either end and run back the other way.
			while (factor > 1f || factor < 0f)
			{
				if (factor > 1f)
				{
					factor = 2f - factor;
					direction = -1f;
				}
				else
				{
					factor = -factor;
					direction = 1f;
				}
			}
		}
		Sample(factor);
	}

	void Sample(float f)
	{
		OnUpdate(animationCurve.Evaluate(f));
	}

	/// <summary>Applies the value at amount t between from (0) and to (1).</summary>
	protected abstract void OnUpdate(float t);
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float t)
	{
		transform.localPosition = from * (1f - t) + to * t;
	}
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float t)
	{
		transform.localScale = from * (1f - t) + to * t;
	}
}

/// <summary>Tweens transform.localRotation through the euler angles between from and to (degrees).</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float t)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - t) + to * t);
	}
}
