using DG.Tweening;
using UnityEngine;

public class UI_Credits : UI_Popup
{
    public TweenAlpha backTween;
    public TweenScale scaleTween;

    public override UIManager.UIType uiType
    { get { return UIManager.UIType.Credits; } }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Init()
    {
        scaleTween.animationCurve = UICurve.GetCurve.uppperMenu;

        // Clicking the backdrop object that backTween animates calls PopupHide.
        UIEventListener.Get(backTween.gameObject).RegisterButtonMethod(PopupHide, uiType, false);
        scaleTween.SetOnFinished(OnScaleTweenFinished);
    }

    void OnScaleTweenFinished()
    {
        // The finish callback runs after both showing and hiding, so the popup is deactivated and
        // the other panels restored only when the reverse (hide) animation has ended.
        if (scaleTween.direction == AnimationOrTween.Direction.Reverse)
        {
            UnityVersionUtil.SetActiveRecursive(gameObject, false);
            MonoSingleton<UIManager>.Instance.HidePopupEnabledOtherPanel();
        }
    }

    public override void PopupShow(GameObject button)
    {
        base.PopupShow(button);

        // The object is activated before the tweens start, so they play on a visible popup.
        UnityVersionUtil.SetActiveRecursive(gameObject, true);
        backTween.PlayForward();
        scaleTween.PlayForward();
        MonoSingleton<UIManager>.Instance.ShowPopupDisabledOtherPanel(uiType);
    }

    public override void PopupHide(GameObject button)
    {
        base.PopupHide(button);
        // Deactivation waits for OnScaleTweenFinished, which lets the reverse scale animation
        // finish on screen first.
        backTween.PlayReverse();
        scaleTween.PlayReverse();
    }
}
