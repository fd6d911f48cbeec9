public static class QualityManager {
    // Set off on a low-quality device.
    public static bool WillShowFx = true;
}
