// Stand-in for the native store and feature-view plug-in: it logs each call and opens nothing.
using UnityEngine;

public static class Platform {
    public static void Rating() { Debug.Log("Platform.Rating"); }
    public static void ShowFeatureView() { Debug.Log("Platform.ShowFeatureView"); }
}
