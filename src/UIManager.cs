public class UIManager : MonoSingleton<UIManager> {

    public enum UIType { Credits, Rate }

    // The popup that alone takes clicks; none while every panel does.
    private UIType? popupType;

    public void ShowPopupDisabledOtherPanel(UIType type) {
        popupType = type;
    }

    public void HidePopupEnabledOtherPanel() {
        popupType = null;
    }

    public bool IsPanelEnabled(UIType type) {
        return popupType == null || popupType == type;
    }
}
