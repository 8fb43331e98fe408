// Replacement for the NGUI widgets and tweens the scripts use: plain state, no drawing. Tweens move localPosition over
// game time and, when they end, send callWhenFinished to eventReceiver. Clicks, presses and drags come from the host
// as the messages OnClick, OnPress(bool) and OnDrag(Vector2).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public UIFont font;
	/// <summary>Size of the text in the label's own units: one unit a character, one line high.</summary>
	public Vector2 relativeSize { get { return new Vector2(text == null ? 0 : text.Length, 1); } }
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
}

/// <summary>On a click, sends functionName to target, with the clicked object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIAnchor : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public float pixelSizeAdjustment = 1f;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	void OnClick() { isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIDraggablePanel : MonoBehaviour
{
	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

/// <summary>Lays its children out in a row, in name order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(i * cellWidth, 0, list[i].localPosition.z);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	protected float factor;
	protected int direction = 1;
	bool playing;
	float startTime;

	protected abstract void Sample(float f);

	void Update()
	{
		if (!playing)
		{
			playing = true;
			startTime = Time.time + delay;
		}
		if (Time.time < startTime) return;
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		bool finished = factor >= 1f || factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Rewinds to the start of the current direction.</summary>
	public void Reset()
	{
		playing = false;
		factor = direction < 0 ? 1f : 0f;
		Sample(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void Toggle()
	{
		direction = -direction;
		if (factor <= 0f && direction < 0) factor = 1f;
		if (factor >= 1f && direction > 0) factor = 0f;
		playing = false;
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = from * (1f - f) + to * f; }

	/// <summary>Starts a tween of go from where it is to pos, with no receiver.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.eventReceiver = null;
		tp.callWhenFinished = null;
		tp.direction = 1;
		tp.factor = 0f;
		tp.Reset();
		tp.enabled = true;
		return tp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void Sample(float f)
	{
		if (from != null && to != null) transform.localPosition = from.localPosition * (1f - f) + to.localPosition * f;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
