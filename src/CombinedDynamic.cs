/*
 * On Awake, combines this object's child meshes for static batching.
 */
using UnityEngine;

public class CombinedDynamic : MonoBehaviour {
    private void Awake() {
        StaticBatchingUtility.Combine(gameObject);
    }
}
