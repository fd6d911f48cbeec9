/*
 * Adds 1 to the chosen mission type whenever an object tagged Ball hits this collider; with
 * IsOnlyOnce set, it disables itself after the first hit until SetEnable runs.
 */
using UnityEngine;

public class CheckOnCollision : MonoBehaviour {

    public GameDefine.MISSIONTYPE StateOption;

    public bool IsOnlyOnce = true;

    void OnCollisionEnter(Collision collision) {
        if (!this.enabled) {
            return;
        }
        if (collision.collider.tag.Equals("Ball")) {
            MonoSingleton<GameController>.Instance.CurMissionManager.UpdateMissionValue(StateOption, 1);
            if (IsOnlyOnce) {
                this.enabled = false;
            }
        }
    }

    public void SetEnable() {
        if (!enabled) {
            this.enabled = true;
        }
    }
}
