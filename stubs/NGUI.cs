// Stand-in for NGUI, the UI plug-in that no registry serves: widgets hold their values with nothing
// drawn, tweens advance each frame, and clicks arrive as the OnClick message.
using UnityEngine;

namespace AnimationOrTween {
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public class UIWidget : MonoBehaviour {
    public float alpha = 1;
}

public class UISprite : UIWidget {
    public string spriteName;
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
    public string text;
}

public class UISlider : MonoBehaviour {
    public float value;
}

public class EventDelegate {
    public delegate void Callback();
}

// Runs while enabled, from 0 to 1 forward or from 1 to 0 in reverse, and calls the finished
// callback once at the end of each run. A tween waits until it is played.
public abstract class UITweener : MonoBehaviour {
    public float duration = 1;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public AnimationOrTween.Direction direction { get; private set; }
    private float factor;
    private EventDelegate.Callback onFinished;

    protected UITweener() {
        enabled = false;
        direction = AnimationOrTween.Direction.Forward;
    }

    public void SetOnFinished(EventDelegate.Callback callback) { onFinished = callback; }
    public void PlayForward() { Play(AnimationOrTween.Direction.Forward); }
    public void PlayReverse() { Play(AnimationOrTween.Direction.Reverse); }

    public void ResetToBeginning() {
        factor = direction == AnimationOrTween.Direction.Forward ? 0 : 1;
        OnUpdate(animationCurve.Evaluate(factor));
    }

    void Play(AnimationOrTween.Direction dir) {
        direction = dir;
        enabled = true;
    }

    void Update() {
        float end = direction == AnimationOrTween.Direction.Forward ? 1 : 0;
        factor = duration > 0 ? Mathf.Clamp01(factor + (float)direction * Time.deltaTime / duration) : end;
        OnUpdate(animationCurve.Evaluate(factor));
        if (factor == end) {
            enabled = false;
            if (onFinished != null) {
                onFinished();
            }
        }
    }

    protected virtual void OnUpdate(float value) { }
}

public class TweenAlpha : UITweener { }

public class TweenScale : UITweener { }

public class TweenPosition : UITweener {
    public Vector3 from, to;
    protected override void OnUpdate(float value) { transform.localPosition = from * (1 - value) + to * value; }
}

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>(); }

    void OnClick() {
        if (onClick != null) {
            onClick(gameObject);
        }
    }
}

public static class NGUITools {
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public static class UICamera {
    // No renderer to hit-test: the host says which object is under the pointer.
    public static GameObject hoveredObject;
    public static bool Raycast(Vector3 inPos) { return hoveredObject != null; }
}
