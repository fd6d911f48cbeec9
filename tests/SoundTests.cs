/*
 * Drives SoundManager in 0.1 s frames and checks AudioSource volume, activity and play counts. It
 * covers music fading in and out, prefs set by quality, effects turned on and off with their
 * restart rules, and the upspring throttle with its volume cap.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Scene {

    [Fact]
    public void MusicFadesInOverTwoSecondsAndOutToInactive() {
        var bgm = Sounds("Bgm")[0];
        bgm.volume = 0;
        MonoSingleton<SoundManager>.Instance.ChangeBgmState(true);
        // 15 frames is 1.5 s, part way into the two-second fade-in. The next 10 frames reach 2.5
        // s, past its end.
        Frames(15);
        Assert.InRange(bgm.volume, 0.6f, 0.9f);
        Frames(10);
        Assert.Equal(1, bgm.volume);
        MonoSingleton<SoundManager>.Instance.ChangeBgmState(false);
        // Fading out ends at volume 0 with the source's GameObject deactivated.
        Frames(25);
        Assert.Equal(0, bgm.volume);
        Assert.False(bgm.gameObject.activeSelf);
    }

    [Fact]
    public void LowQualitySavesMusicOffAndFadeKeepsItOff() {
        // Set before Sounds creates the SoundManager, which then saves music and effects as off in
        // prefs.
        QualityManager.WillShowFx = false;
        var bgm = Sounds("Bgm")[0];
        bgm.gameObject.SetActive(false);
        Assert.False(PlayerPrefsManager.IsBGMOn);
        Assert.False(PlayerPrefsManager.IsSoundEffectOn);
        MonoSingleton<SoundManager>.Instance.FadeBgmState(true);
        Frames(5);
        Assert.False(bgm.gameObject.activeSelf);
    }

    [Fact]
    public void EffectsPlayOnlyWhileOnAndRestartOnlyWhereAllowed() {
        var sources = Sounds("Button", "Upgrade");
        var sound = MonoSingleton<SoundManager>.Instance;
        sound.ChangeSoundEffectState(false);
        sound.PlayButtonEffect();
        Assert.Equal(0, sources[0].plays);
        sound.ChangeSoundEffectState(true);
        sound.PlayButtonEffect();
        // Two button calls count as one play, while both upgrade calls play, so only the upgrade
        // effect restarts.
        sound.PlayButtonEffect();
        sound.PlayUpgradeEffect();
        sound.PlayUpgradeEffect();
        Assert.Equal(1, sources[0].plays);
        Assert.Equal(2, sources[1].plays);
    }

    [Fact]
    public void UpspringDropsQuickRepeatsAndCapsVolume() {
        var upspring = Sounds("Upspring")[0];
        upspring.length = 0.1f;
        Frames(6);
        // A strength of 3 is capped at volume 1.
        MonoSingleton<SoundManager>.Instance.PlayUpspringEffect(3);
        Assert.Equal(1, upspring.volume);
        Frames(3);
        // A repeat 0.3 s after the first play is dropped. At 0.6 s it plays, with volume 0.5 taken
        // from the argument.
        MonoSingleton<SoundManager>.Instance.PlayUpspringEffect(0.5f);
        Assert.Equal(1, upspring.plays);
        Frames(3);
        MonoSingleton<SoundManager>.Instance.PlayUpspringEffect(0.5f);
        Assert.Equal(2, upspring.plays);
        Assert.Equal(0.5f, upspring.volume);
    }
}
