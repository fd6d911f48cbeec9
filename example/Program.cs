// Plays Unity's part for the game's scripts: builds the scene's objects with their inspector values,
// then runs frames and delivers taps, clicks and collisions as a player and the scene would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Program {

    // An object with one component under a parent, its inspector values set before Awake.
    public static T Add<T>(string name, Action<T> inspector = null, Transform parent = null) where T : Component {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent;
        T c = go.AddComponent<T>();
        inspector?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    public static void Main() {
        var sources = new Dictionary<string, AudioSource>();
        var sound = Add<SoundManager>("SoundManager", s => {
            foreach (var n in new[] { "Bgm", "Button", "Perfect" }) {
                typeof(SoundManager).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(s, sources[n] = Add<AudioSource>(n, a => a.volume = 0, s.transform));
            }
        });
        var cam = Add<CameraController>("Camera");
        // A 20 g ball: over one physics step of 0.02 s its velocity equals the launch force.
        var ball = Add<Rigidbody>("Ball", b => { b.gameObject.tag = "Ball"; b.mass = 0.02f; b.gameObject.AddComponent<Collider>(); });
        var game = Add<GameController>("GameController", g => { g.camController = cam; g.ball = ball; g.trajectory = Add<Trajectory>("Trajectory"); });
        var swing = Add<SwingController>("Launcher");
        Add<UIManager>("UIManager");
        var loading = Add<UI_Loading>("Loading", l => l.slider = Add<UISlider>("Slider", null, l.transform));
        var credits = Add<UI_Credits>("Credits", c => { c.backTween = Add<TweenAlpha>("Back", null, c.transform); c.scaleTween = Add<TweenScale>("Panel", null, c.transform); });
        var rate = Add<UI_Rate>("Rate", r => {
            r.alphaTween = Add<TweenAlpha>("Back", null, r.transform);
            r.scaleTween = Add<TweenScale>("Panel", null, r.transform);
            r.rateButton = Add<UISprite>("RateButton", null, r.transform).gameObject;
            r.backMask = r.alphaTween.gameObject;
        });
        credits.gameObject.SetActive(false);
        rate.gameObject.SetActive(false);
        var effect = Add<UI_Effect>("Effect", e => {
            e.rootTra = e.transform;
            for (int i = 0; i < 3; i++) {
                var flag = Add<TweenPosition>("RewardFlag" + i, null, e.transform).gameObject;
                flag.AddComponent<TweenAlpha>();
                flag.AddComponent<TweenScale>();
            }
        });
        effect.transform.position = new Vector3(10, 0, 0);
        var road = Add<RoadPart>("Road", r => {
            Add<CheckOnCollision>("Obstacle0", null, r.transform);
            Add<CheckOnCollision>("Obstacle1", null, r.transform);
            r.gameObject.AddComponent<CombinedDynamic>();
        });
        var items = new CharacterItem[2];
        for (int i = 0; i < 2; i++) {
            items[i] = Add<CharacterItem>("Item" + i, c => {
                foreach (var f in typeof(CharacterItem).GetFields()) {
                    if (f.FieldType == typeof(UISprite) || f.FieldType == typeof(UILabel)) {
                        f.SetValue(c, f.FieldType == typeof(UILabel) ? Add<UILabel>(f.Name, null, c.transform) : Add<UISprite>(f.Name, null, c.transform));
                    }
                }
            });
        }

        Console.WriteLine("a. loading");
        loading.enable();
        for (int i = 0; i < 200 && loading.IsShowing; i++) Engine.Frame(0.1f);
        Console.WriteLine("  hidden, slider " + loading.slider.value + ", music on " + PlayerPrefsManager.IsBGMOn + ", volume " + sources["Bgm"].volume);
        for (int i = 0; i < 10; i++) Engine.Frame(0.1f);
        Console.WriteLine("  a second later, volume " + sources["Bgm"].volume);

        Console.WriteLine("b. swing and tap");
        swing.EvaluateHandler += e => Console.WriteLine("  evaluation " + e);
        for (int i = 0; i < 11; i++) Engine.Frame(0.1f);
        Input.Press(new Vector3(100, 100, 0));
        Engine.Frame(0.1f);
        Console.WriteLine("  angle " + swing.transform.localEulerAngles.y + ", gameState " + GameController.gameState + ", launch force " + ball.velocity);
        Console.WriteLine("  Time.timeScale " + Time.timeScale + ", PERFECT_TIMES " + game.CurMissionManager.GetMissionValue(GameDefine.MISSIONTYPE.PERFECT_TIMES));

        Console.WriteLine("c. obstacles");
        var obstacle = road.CheckOnCollisionList[0];
        var ballCollider = ball.GetComponent<Collider>();
        foreach (var hit in new[] { ballCollider, ballCollider, Add<Collider>("Wall") }) {
            obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(hit));
            Console.WriteLine("  hit by " + hit.tag + ", mission count " + game.CurMissionManager.GetMissionValue(obstacle.StateOption));
        }
        road.reset();
        obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(ballCollider));
        Console.WriteLine("  road reset, hit by Ball, mission count " + game.CurMissionManager.GetMissionValue(obstacle.StateOption));

        Console.WriteLine("d. character list");
        items[0].Reset(new CharacterData { ID = 0, Icon = "ball_0", Name = "Red", Target = 5 }, 0);
        items[1].Reset(new CharacterData { ID = 1, Icon = "ball_1", Name = "Blue", Target = 0 }, 1, index => Console.WriteLine("  callback, index " + index));
        foreach (var item in items) {
            Console.WriteLine("  " + item.NameLabel.text + ": " + (item.LockSp.enabled ? item.targetLabel.text + " locked" : item.targetCompleteLabel.text) + ", new " + (item.NewFlag.alpha > 0));
        }
        items[1].OnClickItem();
        Console.WriteLine("  Blue clicked: " + (GameDefine.CHARACTER)PlayerPrefsManager.GetCharacterState(1) + ", saved mission value " + PlayerPrefsManager.GetTargetMissionValue());
        items[0].OnClickItem();
        Console.WriteLine("  selected Red clicked: saved mission value " + PlayerPrefsManager.GetTargetMissionValue());

        Console.WriteLine("e. credits popup");
        var menuButton = new GameObject("CreditsButton");
        UIEventListener.Get(menuButton).onClick = credits.PopupShow;
        menuButton.SendMessage("OnClick");
        rate.rateButton.SendMessage("OnClick");
        Console.WriteLine("  opened: active " + credits.gameObject.activeSelf + ", rate click dropped: HasRate " + PlayerPrefsManager.HasRate);
        credits.backTween.gameObject.SendMessage("OnClick");
        Console.WriteLine("  backdrop clicked: active " + credits.gameObject.activeSelf);
        for (int i = 0; i < 100 && credits.gameObject.activeSelf; i++) Engine.Frame(0.1f);
        Console.WriteLine("  reverse tween ended: active " + credits.gameObject.activeSelf);

        Console.WriteLine("f. rate popup");
        rate.OnPopupHide = () => Console.WriteLine("  OnPopupHide");
        rate.PopupShow(null);
        rate.rateButton.SendMessage("OnClick");
        for (int i = 0; i < 100 && rate.gameObject.activeSelf; i++) Engine.Frame(0.1f);
        Console.WriteLine("  HasRate " + PlayerPrefsManager.HasRate + ", active " + rate.gameObject.activeSelf);

        Console.WriteLine("g. reward effect");
        var end = new GameObject("Purse").transform;
        end.position = new Vector3(110, 300, 0);
        effect.ShowGetReward(new GameObject("Gold").transform, end, () => Console.WriteLine("  reward callback"));
        var flight = effect.TweenPos[0];
        Console.WriteLine("  from " + flight.from + " to " + flight.to + " in " + flight.duration + " s");
        for (int i = 0; i < 100 && flight.enabled; i++) Engine.Frame(0.1f);

        Console.WriteLine("h. sound");
        for (int i = 0; i < 10; i++) Engine.Frame(0.1f);
        foreach (bool on in new[] { false, true }) {
            sound.ChangeSoundEffectState(on);
            sound.PlayButtonEffect();
            Console.WriteLine("  effects " + on + ": button played " + sources["Button"].plays + " times");
        }
        sound.ChangeBgmState(false);
        for (int i = 0; i < 100 && sources["Bgm"].gameObject.activeSelf; i++) Engine.Frame(0.1f);
        Console.WriteLine("  music off: volume " + sources["Bgm"].volume + ", active " + sources["Bgm"].gameObject.activeSelf);

        Console.WriteLine("i. static batching");
        foreach (var t in road.gameObject.GetComponentsInChildren<Transform>(true)) {
            Console.WriteLine("  " + t.gameObject.name + " static " + t.gameObject.isStatic);
        }
    }
}
