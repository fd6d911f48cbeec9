using UnityEngine;

public static class UnityVersionUtil {

    public static void SetActiveRecursive(GameObject go, bool isActive) {
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
            t.gameObject.SetActive(isActive);
        }
    }

    public static bool IsActive(GameObject go) {
        return go.activeSelf;
    }
}
