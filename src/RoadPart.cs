/*
 * Collects the CheckOnCollision components found on this road piece and all its children, so that
 * reset can call SetEnable on every one of them in a single pass.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class RoadPart : MonoBehaviour {
    public List<CheckOnCollision> CheckOnCollisionList = new List<CheckOnCollision>();

    void Awake() {
        // The list is filled only in the editor and only while empty, so a list already saved with
        // the object is kept; passing true also picks up inactive children and this object itself.
        if (Application.isEditor && CheckOnCollisionList.Count == 0) {
            var transforms = gameObject.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < transforms.Length; i++) {
                CheckOnCollision checkOnCollision = transforms[i].GetComponent<CheckOnCollision>();
                if (checkOnCollision != null) {
                    CheckOnCollisionList.Add(checkOnCollision);
                }
            }
        }
    }

    public void reset() {
        for (int i = 0; i < CheckOnCollisionList.Count; i++) {
            CheckOnCollisionList[i].SetEnable();
        }
    }
}
