using UnityEngine;

public static class PlayerPrefsManager {

    public static int GetCurCharacter() {
        return PlayerPrefs.GetInt("CurCharacter", 0);
    }

    public static int GetTargetMissionValue() {
        return PlayerPrefs.GetInt("TargetMissionValue", 0);
    }

    public static void SetTargetMissionValue(int value) {
        PlayerPrefs.SetInt("TargetMissionValue", value);
    }

    // A character never seen reads NEW.
    public static int GetCharacterState(int id) {
        return PlayerPrefs.GetInt("CharacterState" + id, (int)GameDefine.CHARACTER.NEW);
    }

    public static void SetCharacterState(int id, int state) {
        PlayerPrefs.SetInt("CharacterState" + id, state);
    }

    // Music and sound effects are on until set off.
    public static bool IsBGMOn {
        get { return GetBool("BGMOn", true); }
        set { SetBool("BGMOn", value); }
    }

    public static bool IsSoundEffectOn {
        get { return GetBool("SoundEffectOn", true); }
        set { SetBool("SoundEffectOn", value); }
    }

    public static bool Guide_Upgrade {
        get { return GetBool("Guide_Upgrade", false); }
        set { SetBool("Guide_Upgrade", value); }
    }

    public static bool HasRate {
        get { return GetBool("HasRate", false); }
        set { SetBool("HasRate", value); }
    }

    private static bool GetBool(string key, bool defaultValue) {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    private static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
