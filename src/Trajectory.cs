/*
 * Sets Time.timeScale from the step count that rigidbody.CalculateMovement reports for a given
 * force, compared with a target duration. Reset and Start restore the multiplier to 1.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;

public class Trajectory : MonoBehaviour {

    const float TIMESTEP = 50;

    private int maxStepCount = 150;
    private float RunDurationSpeedCap = 3.5f;

    private float TimeMultiplier = 1.0f;
    private float minTimeSpeed= 0.8f;

    public void Reset()
    {
        TimeMultiplier = 1.0f;
        Time.timeScale = 1;
    }

    public void ScaleTimeToSpeed(Rigidbody rigidbody, Vector3 force, int targetDuration) {
        // Calculate current force without torque
        int fullDuration = -1;
        rigidbody.CalculateMovement(maxStepCount, TIMESTEP, Vector3.zero, force, out fullDuration);

        // The cast avoids integer division; 120 steps against a target of 60 gives 2.0, while 300
        // against 60 is capped at 3.5 and tiny ratios are raised to 0.8.
        TimeMultiplier = Mathf.Min(RunDurationSpeedCap, Mathf.Max(minTimeSpeed, fullDuration / (float)targetDuration));

        Time.timeScale = TimeMultiplier;
    }

    void Start() {
        TimeMultiplier = 1.0f;
    }
}
