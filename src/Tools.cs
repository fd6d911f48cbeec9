using UnityEngine;

public static class Tools {

    public static bool IsCurPointOverUI(Vector3 pos) {
        return UICamera.Raycast(pos);
    }

    // Drops the click while another type's popup is up; otherwise plays the button sound when
    // asked, then calls the method.
    public static void RegisterButtonMethod(this UIEventListener listener, UIEventListener.VoidDelegate method, UIManager.UIType type, bool playSound) {
        listener.onClick += delegate(GameObject go) {
            if (!MonoSingleton<UIManager>.Instance.IsPanelEnabled(type)) {
                return;
            }
            if (playSound) {
                MonoSingleton<SoundManager>.Instance.PlayButtonEffect();
            }
            method(go);
        };
    }

    public static void PlayForwardFromBeginning(this UITweener tweener) {
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }

    // Simulates the flight: the force acts over one step, then each step adds gravity, applies the
    // body's drag and moves, until the body falls back to its start height or maxSteps is reached.
    // Returns the end position. Torque only spins the body, so the path does not use it.
    public static Vector3 CalculateMovement(this Rigidbody body, int maxSteps, float stepsPerSecond, Vector3 torque, Vector3 force, out int steps) {
        float step = 1f / stepsPerSecond;
        Vector3 velocity = body.velocity + force * (step / body.mass);
        Vector3 pos = body.position;
        steps = 0;
        while (steps < maxSteps) {
            velocity = (velocity + Physics.gravity * step) * Mathf.Max(0, 1 - body.drag * step);
            pos = pos + velocity * step;
            steps++;
            if (pos.y < body.position.y) {
                break;
            }
        }
        return pos;
    }
}
