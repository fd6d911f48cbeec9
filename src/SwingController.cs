/*
 * Swings this object around its Y axis on a two-second cycle sampled from a shared curve, until a
 * click that is not over UI, made while the camera is in normal mode, freezes it. The click sets
 * the game state to Run and raises the evaluation and input events. GetForce then turns the frozen
 * swing position into a launch force, and ResetSwingController restarts the swing. Init reads the
 * camera controller and curve from other singletons.
 */
using UnityEngine;

public class SwingController : MonoSingleton<SwingController> {

    /// <summary>
    /// Thresholds in degrees on the absolute Y angle: below PERFECT_EULAR evaluates to Perfect, any
    /// other angle to Normal.
    /// </summary>
    public const float PERFECT_EULAR = 1.7111111f;
    public const float GREAT_EULAR = 12.222222f;
    private const float HALF_OF_MAX_ANGLE = 22f;
    private const float minForce = 2000f;
	private const float maxForce = 3500f;
	private const float maxAngle = 22.0f;
	private const float minAngle = -22.0f;

    /// <summary>
    /// Base launch direction, forward with an upward tilt; GetForce overwrites only its x
    /// component.
    /// </summary>
    private static readonly Vector3 fixedForceAngle = new Vector3(0, 0.5f, 1f);

    public event Void_EularDetection_Delegate EvaluateHandler;
    public event Void_None_Delegate InputHandler;

	private const float SWING_ONE_CIRCULATION_TIME = 2;
	
	private GameObject ArrowObj;
	
	private CameraController camController;
	private Vector3 CurEularAngle = Vector3.zero;

    private AnimationCurve swingCurve;

    float curTimer = 0f;
    float curNormalizedValue = 0f;
	
	protected override void Awake () {
		base.Awake();
	}

    protected override void Init()
    {
        camController = MonoSingleton<GameController>.Instance.camController;
        swingCurve = UICurve.GetCurve.swingCurve;	
    }

	private bool isSwingNow = true;  
    private Vector3 forceAngle = fixedForceAngle;
    
	private float StrengthValueRatio = 3.92f;

	// Update is called once per frame
	void Update () {

		if(isSwingNow){
			InputListener();

            // Checked again because InputListener may have stopped the swing this frame, leaving
            // the object at the angle where the click happened.
            if (isSwingNow)
            {
                CurEularAngle = ChangeEularWithinLimit();
                transform.localEulerAngles = CurEularAngle;
            }
		}
	}

	private Vector3 ChangeEularWithinLimit(){

		// Wrapping keeps the timer within one cycle; a curve value of 0.5 gives 0.5 × 22 = 11
		// degrees.
		if(curTimer >= SWING_ONE_CIRCULATION_TIME){
			curTimer -= SWING_ONE_CIRCULATION_TIME;
		}

		curNormalizedValue = swingCurve.Evaluate(curTimer/SWING_ONE_CIRCULATION_TIME);

		curTimer += Time.deltaTime;
		
		return curNormalizedValue * HALF_OF_MAX_ANGLE * Vector3.up;
	}
	
	private void InputListener(){

        if (Input.GetMouseButtonDown(0) && !Tools.IsCurPointOverUI(Input.mousePosition) && camController.IsNormalCamera)
        {			
			isSwingNow = false;
            GameController.gameState = GameController.GameState.Run;
			if(GameSettingManager.IsGameTestFlag){ //NOTE - for test scene
				// The test angle is divided by 22 so it becomes a normalized value like the curve
				// output.
				curNormalizedValue = SingletonUnity<GameSettingManager>.Instance.SwingAngle/HALF_OF_MAX_ANGLE;
				transform.localEulerAngles = curNormalizedValue*HALF_OF_MAX_ANGLE*Vector3.up;
			}

            // Both events are raised only when EvaluateHandler has a subscriber.
            if (EvaluateHandler != null)
            {
                EvaluateHandler(GetInputEvaluate());
                InputHandler();
            }
		}
	}

	private EularEvaluation GetInputEvaluate(){

		// The stored vector keeps the sign, so a swing of -5 degrees stays -5, and Abs below
		// treats both sides alike.
		float eular = CurEularAngle.y;
		
		if(GameSettingManager.IsGameTestFlag){ 
			eular = curNormalizedValue * HALF_OF_MAX_ANGLE;
		}
		
		float eularRatioAbs = Mathf.Abs(eular);

        if (eularRatioAbs < PERFECT_EULAR)
        {
            return EularEvaluation.Perfect;
        }
        else if (eularRatioAbs < GREAT_EULAR)
        {
            return EularEvaluation.Normal;
        }

		return EularEvaluation.Normal;
	}

	public void ResetSwingController(){
		
		isSwingNow = true;
		transform.localEulerAngles = Vector3.zero;
		curTimer = 0f;
		curNormalizedValue = -1f;	        		
		CurEularAngle = Vector3.zero;
        
	}

	

	public Vector3 GetForce(){

        // Maps the normalized swing onto 0 to 1. For 0.5: angle 0.75, force Lerp(3500, 2000, 0.5)
        // = 2750, xAngle 11/90 ≈ 0.122.
        float angle = curNormalizedValue * 0.5f + 0.5f;

		float force = Mathf.Lerp( maxForce, minForce, Mathf.Abs( curNormalizedValue ) );

		//強化項目：强度提高比例
		float powerUpMultiplier = MonoSingleton<GameController>.Instance.GetForce() * StrengthValueRatio;
		force *= powerUpMultiplier;
        
		//強化項目：力量打擊比例
		float curPowerValue = Singleton<DataCalManager>.Instance.GetPowerHit(MonoSingleton<GameController>.Instance.CurUnlockMaxBallId);

        // A power hit value of 0.2 multiplies the force by 1.2.
        force *= (1f+curPowerValue);

        //Add rotate force

        float xAngle = Mathf.Lerp(minAngle, maxAngle, angle ) /90f;

        forceAngle = fixedForceAngle;
        forceAngle.x = xAngle;

        // Each call with a Perfect evaluation adds one to the perfect-times mission.
        if (GetInputEvaluate() == EularEvaluation.Perfect) { MonoSingleton<GameController>.Instance.CurMissionManager.UpdateMissionValue(GameDefine.MISSIONTYPE.PERFECT_TIMES, 1); }
        
        // Normalizing makes forceAngle set only the direction, so the magnitude equals force.
        return forceAngle.normalized * force;

    }

}
