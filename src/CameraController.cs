using UnityEngine;

public class CameraController : MonoBehaviour {
    // True while the camera shows its normal view; taps launch only then.
    public bool IsNormalCamera = true;
}
