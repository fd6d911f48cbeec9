using UnityEngine;

// Joins the swing to the ball: a tap's evaluation plays the perfect sound, and its input launches
// the ball with the swing's force after Trajectory has scaled time to the flight.
public class GameController : MonoSingleton<GameController> {

    public enum GameState { Ready, Run }

    public static GameState gameState = GameState.Ready;

    public CameraController camController;
    public MissionManager CurMissionManager = new MissionManager();
    public int CurUnlockMaxBallId;
    // Strength upgrade factor.
    public float StrengthRatio = 1f;
    public Rigidbody ball;
    public Trajectory trajectory;
    public int targetSteps = 100;

    public float GetForce() {
        return StrengthRatio;
    }

    void Start() {
        MonoSingleton<SwingController>.Instance.EvaluateHandler += OnEvaluate;
        MonoSingleton<SwingController>.Instance.InputHandler += OnInput;
    }

    void OnEvaluate(EularEvaluation evaluation) {
        if (evaluation == EularEvaluation.Perfect) {
            MonoSingleton<SoundManager>.Instance.PlayPerfectEffect();
        }
    }

    void OnInput() {
        Vector3 force = MonoSingleton<SwingController>.Instance.GetForce();
        trajectory.ScaleTimeToSpeed(ball, force, targetSteps);
        ball.AddForce(force);
    }
}
