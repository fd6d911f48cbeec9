public class DataCalManager {
    // Extra force ratio of a power hit, by ball id.
    private static readonly float[] PowerHit = { 0f, 0.05f, 0.1f, 0.15f, 0.2f };

    public float GetPowerHit(int ballId) {
        return PowerHit[ballId];
    }
}
