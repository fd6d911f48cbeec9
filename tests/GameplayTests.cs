/*
 * Tests character list items, road obstacles and the swing launcher on top of the Scene base,
 * building each object with Program.Add and moving time with Frames or Engine.Frame. Character
 * items get their UILabel and UISprite fields filled by reflection and report clicks into a shared
 * list. Road tests aim one tagged ball collider at the obstacle of a fresh road. Swing tests wire
 * a camera, a light ball and a trajectory into a GameController, then tap at a chosen frame.
 * Results are read back from PlayerPrefsManager, mission counts, transforms, Time.timeScale and
 * the list of evaluations.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CharacterItemTests : Scene {
    /// <summary>
    /// Holds the index that each accepted click passes back. xUnit makes a new instance for each
    /// test, so the empty check in the second test sees only that test's clicks.
    /// </summary>
    readonly List<int> clicks = new List<int>();

    CharacterItem Item(int index, int target) {
        var item = Program.Add<CharacterItem>("Item", c => {
            // Gives every public UILabel or UISprite field of CharacterItem a component on its own
            // new GameObject, so the item has targets to write to. Fields of any other type stay
            // unset.
            foreach (var f in typeof(CharacterItem).GetFields()) {
                if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite)) {
                    f.SetValue(c, f.FieldType == typeof(UILabel) ? new GameObject().AddComponent<UILabel>() : new GameObject().AddComponent<UISprite>());
                }
            }
        });
        // GetCharacterState(7) reads back ID 7 after a click. clicks.Add is the click callback, so
        // each accepted click appends the item's index.
        item.Reset(new CharacterData { ID = 7, Icon = "icon", Name = "Ball", Target = target }, index, clicks.Add);
        return item;
    }

    [Fact]
    public void ShowsProgressAndUnlocksNewEntryOnClick() {
        // Mission value 3 against target 10 gives the "3/10" progress text and keeps the lock
        // sprite on.
        PlayerPrefsManager.SetTargetMissionValue(3);
        var item = Item(1, 10);
        Assert.Equal("3/10", item.targetLabel.text);
        Assert.True(item.LockSp.enabled);
        // Once the target is reached, UpdateInfo shows the completed label, hides the progress
        // label at alpha 0 and drops the lock.
        PlayerPrefsManager.SetTargetMissionValue(10);
        item.UpdateInfo();
        Assert.Equal("10", item.targetCompleteLabel.text);
        Assert.Equal(0, item.targetLabel.alpha);
        Assert.False(item.LockSp.enabled);

        // The click path plays the button sound, so a SoundManager with a Button source is set up
        // first.
        Sounds("Button");
        item.OnClickItem();
        // One accepted click unlocks character 7, raises the mission value from 10 to 11 and
        // reports index 1.
        Assert.Equal((int)GameDefine.CHARACTER.UNLOCK, PlayerPrefsManager.GetCharacterState(7));
        Assert.Equal(11, PlayerPrefsManager.GetTargetMissionValue());
        Assert.Equal(new[] { 1 }, clicks);
    }

    [Fact]
    public void BackgroundsFollowTargetSelectionAndLockAndSelectedIgnoresClicks() {
        // The Button source is kept so the test can show that a click on the selected item plays
        // nothing.
        var button = Sounds("Button")[0];
        PlayerPrefsManager.SetTargetMissionValue(3);
        // Each Item call builds a new item. Mission value 3 already meets target 0 but not target
        // 10, which picks sprite 1 or sprite 3.
        Assert.Equal(0, Item(1, 0).RightBg.alpha);
        Assert.Equal("Ball_Button_1", Item(1, 0).BgSp.spriteName);
        Assert.Equal("Ball_Button_3", Item(1, 10).BgSp.spriteName);
        // Index 0 is the selected entry: its right background shows and it takes sprite 2.
        var selected = Item(0, 10);
        Assert.Equal(1, selected.RightBg.alpha);
        Assert.Equal("Ball_Button_2", selected.BgSp.spriteName);
        // A click on the selected item makes no sound, reaches no callback and leaves character 7
        // in its NEW state.
        selected.OnClickItem();
        Assert.Equal(0, button.plays);
        Assert.Empty(clicks);
        Assert.Equal((int)GameDefine.CHARACTER.NEW, PlayerPrefsManager.GetCharacterState(7));
    }
}

public class RoadTests : Scene {
    /// <summary>
    /// Every Road call sets this to the obstacle of the newest road.
    /// </summary>
    CheckOnCollision obstacle;
    readonly Collider ball;

    public RoadTests() {
        // Only colliders tagged "Ball" count. The untagged "Wall" collider in the second test
        // scores nothing.
        ball = Program.Add<Collider>("Ball", b => b.gameObject.tag = "Ball");
    }

    RoadPart Road() {
        return Program.Add<RoadPart>("Road", r => {
            // The obstacle is created under the road's transform, and the tests below show that
            // the road's reset and load reach it.
            obstacle = Program.Add<CheckOnCollision>("Obstacle", null, r.transform);
            r.gameObject.AddComponent<CombinedDynamic>();
        });
    }

    int Hit(Collider by) {
        // The collision is sent by SendMessage, and the call then returns the running mission
        // count for the obstacle's StateOption. Each call therefore reports a total, not a change.
        obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(by));
        return MonoSingleton<GameController>.Instance.CurMissionManager.GetMissionValue(obstacle.StateOption);
    }

    [Fact]
    public void BallHitCountsOnceUntilRoadReset() {
        var road = Road();
        // The first hit counts 1. A second hit stays at 1 while IsOnlyOnce holds, and after
        // road.reset another hit makes 2.
        Assert.Equal(1, Hit(ball));
        Assert.Equal(1, Hit(ball));
        road.reset();
        Assert.Equal(2, Hit(ball));
    }

    [Fact]
    public void OnlyEnabledBallHitsCountAndRepeatWhenNotOnlyOnce() {
        Road();
        Assert.Equal(0, Hit(Program.Add<Collider>("Wall")));
        // With IsOnlyOnce off, each ball hit adds one, giving 1 and then 2. A disabled component
        // adds nothing, so the total stays 2.
        obstacle.IsOnlyOnce = false;
        Hit(ball);
        Assert.Equal(2, Hit(ball));
        obstacle.enabled = false;
        Assert.Equal(2, Hit(ball));
    }

    [Fact]
    public void ChildrenAreStaticAfterLoad() {
        Road();
        Assert.True(obstacle.gameObject.isStatic);
    }
}

public class SwingTests : Scene {
    readonly List<EularEvaluation> evaluations = new List<EularEvaluation>();
    CameraController cam;
    Rigidbody ball;
    GameController game;
    SwingController swing;

    /// <summary>
    /// The camera and ball must exist before the GameController lambda wires them in. The launcher
    /// is added last, and its EvaluateHandler feeds evaluations.
    /// </summary>
    void Build() {
        cam = Program.Add<CameraController>("Camera");
        ball = Program.Add<Rigidbody>("Ball", b => b.mass = 0.02f);
        game = Program.Add<GameController>("Game", g => {
            g.camController = cam;
            g.ball = ball;
            g.trajectory = Program.Add<Trajectory>("Trajectory");
        });
        swing = Program.Add<SwingController>("Launcher");
        swing.EvaluateHandler += evaluations.Add;
    }

    void TapAtFrame(int frame, float deltaTime = 0.1f) {
        // Runs frame - 1 plain frames, then presses at the origin and steps once, so the tap lands
        // in frame number `frame`.
        Frames(frame - 1, deltaTime);
        Input.Press(Vector3.zero);
        Engine.Frame(deltaTime);
    }

    [Fact]
    public void CentreTapIsPerfectAndLaunchesWithFullForce() {
        Build();
        // A tap at frame 1 finds the swing at its centre, angle 0, which rates Perfect.
        game.StrengthRatio = 2;
        game.CurUnlockMaxBallId = 2;
        TapAtFrame(1);
        Frames(5);
        Assert.Equal(0, swing.transform.localEulerAngles.y);
        Assert.Equal(GameController.GameState.Run, GameController.gameState);
        Assert.Equal(new[] { EularEvaluation.Perfect }, evaluations);
        // The ball weighs 0.02 and the force acts over 0.02 s, so its velocity is the force.
        var expected = new Vector3(0, 0.5f, 1).normalized * (3500 * 2 * 3.92f * 1.1f);
        // 3500 × 2 × 3.92 × 1.1 is 30184, along the normalized (0, 0.5, 1) direction, and the
        // check allows 0.1 of error.
        Assert.True(Vector3.Distance(expected, ball.velocity) < 0.1f);
        // The launch also sets time to 1.5 speed and counts one perfect shot.
        Assert.Equal(1.5f, Time.timeScale, 3);
        Assert.Equal(1, game.CurMissionManager.GetMissionValue(GameDefine.MISSIONTYPE.PERFECT_TIMES));
    }

    [Fact]
    public void EdgeTapIsNormalWithLeastForce() {
        Build();
        // Four frames of 0.25 s put the tap a full second in. The launcher is then at 22 degrees,
        // an edge, so the shot is Normal and the ball speed is 2000 × 3.92 = 7840.
        TapAtFrame(4, 0.25f);
        Assert.Equal(22, swing.transform.localEulerAngles.y, 3);
        Assert.Equal(new[] { EularEvaluation.Normal }, evaluations);
        Assert.Equal(2000 * 3.92f, Vector3.Distance(ball.velocity, Vector3.zero), 1);
        Assert.Equal(0, game.CurMissionManager.GetMissionValue(GameDefine.MISSIONTYPE.PERFECT_TIMES));
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void TapOverUiOrOutsideNormalViewKeepsSwinging(bool overUi, bool normalCamera) {
        Build();
        // Each row blocks the tap in a different way: a hovered UI object with the normal camera,
        // or nothing hovered with the camera not normal.
        UICamera.hoveredObject = overUi ? cam.gameObject : null;
        cam.IsNormalCamera = normalCamera;
        TapAtFrame(3);
        float angle = swing.transform.localEulerAngles.y;
        // The angle must still change one frame later, which shows the swing never stopped.
        Frames(1);
        Assert.NotEqual(angle, swing.transform.localEulerAngles.y);
        Assert.Equal(GameController.GameState.Ready, GameController.gameState);
        Assert.Empty(evaluations);
    }

    [Fact]
    public void TestSceneTapTakesSwingAngle() {
        // In test mode the launcher takes SwingAngle from GameSettingManager. A frame-1 tap that
        // would otherwise be a centred Perfect gives 11 degrees and Normal.
        GameSettingManager.IsGameTestFlag = true;
        Program.Add<GameSettingManager>("Settings", s => s.SwingAngle = 11);
        Build();
        TapAtFrame(1);
        Assert.Equal(11, swing.transform.localEulerAngles.y, 3);
        Assert.Equal(new[] { EularEvaluation.Normal }, evaluations);
    }

    [Theory]
    [InlineData(500, 50, 101 / 50f)]
    [InlineData(1, 50, 0.8f)]
    [InlineData(100000, 10, 3.5f)]
    public void TimeScaleIsFlightStepsOverTargetHeldInRange(float force, int targetSteps, float scale) {
        var trajectory = Program.Add<Trajectory>("Trajectory");
        // In the first row, 101 flight steps over a target of 50 give 2.02. The next two rows fall
        // outside the range and come back as its ends, 0.8 and 3.5.
        trajectory.ScaleTimeToSpeed(Program.Add<Rigidbody>("Ball"), new Vector3(0, force, 0), targetSteps);
        Assert.Equal(scale, Time.timeScale, 4);
        // Reset puts Time.timeScale back to 1.
        trajectory.Reset();
        Assert.Equal(1, Time.timeScale);
    }
}
