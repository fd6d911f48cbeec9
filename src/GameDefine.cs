public class GameDefine {
    public enum CHARACTER { NEW, UNLOCK }

    public enum MISSIONTYPE { UNLOCK_CHARACTER, PERFECT_TIMES }

    public delegate void OnDelegateEvent();
}
