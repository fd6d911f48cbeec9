/*
 * Runs a rate-prompt popup. Showing it activates its hierarchy and plays the fade and scale tweens
 * forward. Hiding plays them in reverse, and the reverse scale finish deactivates the object and
 * raises OnPopupHide. The rate button opens platform rating, then hides the popup.
 */
using UnityEngine;

public class UI_Rate : UI_Popup
{
    public override UIManager.UIType uiType
    {
        get
        {
            return UIManager.UIType.Rate;
        }
    }
    public TweenAlpha alphaTween;
    public TweenScale scaleTween;
    public GameObject rateButton;
    public GameObject backMask;

    public Void_None_Delegate OnPopupHide;
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Init()
    {
        scaleTween.animationCurve = UICurve.GetCurve.uppperMenu;

        // The finish callback fires in both directions, so OnScaleTweenFinished must check which
        // way the tween ran.
        scaleTween.SetOnFinished(OnScaleTweenFinished);
        UIEventListener.Get(backMask).RegisterButtonMethod(PopupHide, uiType, false);
        UIEventListener.Get(rateButton).RegisterButtonMethod(OnRateButtonClicked, uiType, true);
    }


    private void OnRateButtonClicked(GameObject button)
    {
        PlayerPrefsManager.HasRate = true;
        Platform.Rating();
        // The back mask is passed as the sender, so this hide matches a tap on the mask.
        PopupHide(backMask);
    }
    private void OnScaleTweenFinished()
    {
        // Only the reverse finish deactivates, so the hide animation plays fully first.
        if (scaleTween.direction == AnimationOrTween.Direction.Reverse)
        {
            UnityVersionUtil.SetActiveRecursive(this.gameObject, false);// 默认的这里只 active 了当前的 gameobject, 需要添加子物体

            if (OnPopupHide != null)
                OnPopupHide();
        }
    }

    public override void PopupHide(GameObject button)
    {
        base.PopupHide(button);
        alphaTween.PlayReverse();
        scaleTween.PlayReverse();

        // Other panels are re-enabled at once, before the reverse tweens end.
        MonoSingleton<UIManager>.Instance.HidePopupEnabledOtherPanel();
    }

    public override void PopupShow(GameObject button)
    {
        base.PopupShow(button);
        // The flag is set on show, so dismissing without rating still records it.
        PlayerPrefsManager.HasRate = true;
        UnityVersionUtil.SetActiveRecursive(this.gameObject, true);
        alphaTween.PlayForward();
        scaleTween.PlayForward();
        MonoSingleton<UIManager>.Instance.ShowPopupDisabledOtherPanel(uiType);
    }
}
