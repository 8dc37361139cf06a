// Stand-in for NGUI, the UI library: a small working replacement with the widgets, panels, buttons,
// camera and tweens that the game uses. A tween moves the value of the object it sits on from `from`
// to `to` (forward) or back (reverse) over its duration, frame by frame.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIPanel : UIRect { }

public class UIWidget : UIRect { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public string pressedSprite;
}

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	int _direction;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(int direction)
	{
		_direction = direction;
		enabled = true;
	}

	void Update()
	{
		if (_direction == 0) return;
		float step = duration > 0 ? Time.deltaTime / duration : 1f;
		tweenFactor = Mathf.Clamp01(tweenFactor + _direction * step);
		Sample(tweenFactor);
		if (tweenFactor == (_direction > 0 ? 1f : 0f))
		{
			_direction = 0;
			enabled = false;
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor) { GetComponent<UIRect>().alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}
