// Counts each mission's steps in this play; saved steps also add to the saved mission value that
// unlocks characters.
public class MissionManager {
    private int[] missionValues = new int[System.Enum.GetValues(typeof(GameDefine.MISSIONTYPE)).Length];

    public int GetMissionValue(GameDefine.MISSIONTYPE type) {
        return missionValues[(int)type];
    }

    public void UpdateMissionValue(GameDefine.MISSIONTYPE type, int value) {
        missionValues[(int)type] += value;
    }

    public void SaveMissionValue(GameDefine.MISSIONTYPE type, int value) {
        UpdateMissionValue(type, value);
        PlayerPrefsManager.SetTargetMissionValue(PlayerPrefsManager.GetTargetMissionValue() + value);
    }
}
