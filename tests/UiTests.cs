/*
 * Tests popups, the reward-flight effect and the loading screen, each built with Program.Add and
 * run with Frames. Popups get their tweens as children and a Button sound. The effect gets three
 * reward flags, each with position, alpha and scale tweens, and sits at (10, 20, 0). The loading
 * screen starts enabled with the music source switched off. Results are read from active flags,
 * panel state, prefs, tween values and the console output captured in Log.
 */
using UnityEngine;
using Xunit;

public class PopupTests : Scene {
    UI_Credits credits;
    UI_Rate rate;
    int hides;

    public PopupTests() {
        credits = Program.Add<UI_Credits>("Credits", c => {
            c.backTween = Program.Add<TweenAlpha>("Back", null, c.transform);
            c.scaleTween = Program.Add<TweenScale>("Panel", null, c.transform);
        });
        rate = Program.Add<UI_Rate>("Rate", r => {
            r.alphaTween = Program.Add<TweenAlpha>("Back", null, r.transform);
            r.scaleTween = Program.Add<TweenScale>("Panel", null, r.transform);
            r.rateButton = new GameObject("RateButton");
            r.backMask = r.alphaTween.gameObject;
            // Counts calls to OnPopupHide, which the rate test checks.
            r.OnPopupHide = () => hides++;
        });
        Sounds("Button");
    }

    [Fact]
    public void CreditsOpensAndBackdropClosesAfterReverseTween() {
        // Starts hidden, so PopupShow must activate it. While it is up, the Rate panel reads as
        // disabled.
        UnityVersionUtil.SetActiveRecursive(credits.gameObject, false);
        credits.PopupShow(null);
        Assert.True(credits.gameObject.activeSelf);
        Assert.False(MonoSingleton<UIManager>.Instance.IsPanelEnabled(UIManager.UIType.Rate));
        Frames(12);
        // The backdrop click starts the reverse tween. The popup goes inactive only after that
        // tween's 12 frames, and then the Rate panel is enabled again.
        credits.backTween.gameObject.SendMessage("OnClick");
        Assert.True(credits.gameObject.activeSelf);
        Frames(12);
        Assert.False(credits.gameObject.activeSelf);
        Assert.True(MonoSingleton<UIManager>.Instance.IsPanelEnabled(UIManager.UIType.Rate));
    }

    [Fact]
    public void OtherTypesClicksAreDroppedWhileAPopupIsUp() {
        credits.PopupShow(null);
        // While credits is up, a rate click is dropped: nothing is rated and credits stays open.
        rate.rateButton.SendMessage("OnClick");
        Frames(12);
        Assert.False(PlayerPrefsManager.HasRate);
        Assert.True(credits.gameObject.activeSelf);
    }

    [Fact]
    public void RateButtonRatesAndClosesAfterReverseTween() {
        rate.rateButton.SendMessage("OnClick");
        Assert.True(PlayerPrefsManager.HasRate);
        Assert.Contains("Platform.Rating", Log.ToString());
        // Rating happens at once, but OnPopupHide fires only when the popup closes two frames
        // later.
        Assert.Equal(0, hides);
        Frames(2);
        Assert.False(rate.gameObject.activeSelf);
        Assert.Equal(1, hides);
    }
}

public class EffectTests : Scene {
    UI_Effect effect;
    int finished;

    public EffectTests() {
        effect = Program.Add<UI_Effect>("Effect", e => {
            // The effect's own transform is the root, so flag positions are relative to (10, 20,
            // 0).
            e.rootTra = e.transform;
            for (int i = 0; i < 3; i++) {
                var flag = Program.Add<TweenPosition>("RewardFlag" + i, null, e.transform).gameObject;
                flag.AddComponent<TweenAlpha>();
                flag.AddComponent<TweenScale>();
            }
        });
        effect.transform.position = new Vector3(10, 20, 0);
    }

    void Fly(float startX, float endY) {
        var start = new GameObject("Start").transform;
        var end = new GameObject("End").transform;
        start.position = new Vector3(startX, 0, 0);
        end.position = new Vector3(10, endY, 0);
        effect.ShowGetReward(start, end, () => finished++);
    }

    [Fact]
    public void RewardFliesToTheEndAndCallsBackOnce() {
        Fly(-100, 80);
        var flag = effect.TweenPos[0];
        // from is the start minus the root, (-100 - 10, 0 - 20). to is the end minus the root plus
        // 5 in y, 80 - 20 + 5 = 65.
        Assert.Equal(new Vector3(-110, -20, 0), flag.from);
        Assert.Equal(new Vector3(0, 65, 0), flag.to);
        // After 20 frames, 2 s, the flag has arrived and the callback has run exactly once.
        Frames(20);
        Assert.Equal(flag.to, flag.transform.localPosition);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void DurationFollowsDistanceAndSlotsTakeTurns() {
        Fly(10, 195);
        // The flight from (0, -20) to (0, 180) covers 200 units and takes 0.4 s. The next flight
        // covers 600 units and takes 0.8 s.
        Assert.Equal(0.4f, effect.TweenPos[0].duration, 4);
        Fly(10, 595);
        // Four flights use slots 0, 1, 2 and then 0 again, so slot 0 ends with the last flight's
        // target.
        Fly(10, 35);
        Fly(10, 40);
        Assert.Equal(0.8f, effect.TweenPos[1].duration, 4);
        Assert.Equal(new Vector3(0, 20, 0), effect.TweenPos[2].to);
        Assert.Equal(new Vector3(0, 25, 0), effect.TweenPos[0].to);
    }
}

public class LoadingTests : Scene {
    UI_Loading loading;
    AudioSource bgm;

    public LoadingTests() {
        bgm = Sounds("Bgm")[0];
        bgm.gameObject.SetActive(false);
        loading = Program.Add<UI_Loading>("Loading", l => l.slider = new GameObject("Slider").AddComponent<UISlider>());
        loading.enable();
    }

    [Fact]
    public void HidesAfterHundredFramesThenMusicAndFeatureView() {
        // The screen is still up after 99 frames. The hundredth frame fills the slider, hides the
        // screen, activates the music source and requests the feature view.
        Frames(99);
        Assert.True(loading.IsShowing);
        Frames(1);
        Assert.Equal(1, loading.slider.value);
        Assert.False(loading.gameObject.activeSelf);
        Assert.True(bgm.gameObject.activeSelf);
        Assert.Contains("Platform.ShowFeatureView", Log.ToString());
    }

    [Fact]
    public void NoFeatureViewOnceUpgradeGuideIsDone() {
        // With the upgrade guide done, the same hundred frames hide the screen without requesting
        // the feature view.
        PlayerPrefsManager.Guide_Upgrade = true;
        Frames(100);
        Assert.False(loading.IsShowing);
        Assert.DoesNotContain("ShowFeatureView", Log.ToString());
    }
}
