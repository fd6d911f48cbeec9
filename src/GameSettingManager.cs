public class GameSettingManager : SingletonUnity<GameSettingManager> {
    // The test scene's switch: a tap then takes SwingAngle instead of the swing's angle.
    public static bool IsGameTestFlag = false;
    public float SwingAngle;
}
