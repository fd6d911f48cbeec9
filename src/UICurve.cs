using UnityEngine;

// The designer's curves: swingCurve sways once over 0..1, from 0 up to +1, down to -1 and back to
// 0; uppperMenu eases a popup in from 0 to 1.
public class UICurve {
    public static readonly UICurve GetCurve = new UICurve();

    public AnimationCurve swingCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1), new Keyframe(0.75f, -1), new Keyframe(1, 0));
    public AnimationCurve uppperMenu = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
}
