using UnityEngine;

public abstract class UI_Popup : MonoBehaviour {

    public abstract UIManager.UIType uiType { get; }

    protected virtual void Awake() {
        Init();
    }

    protected virtual void Init() {
    }

    public virtual void PopupShow(GameObject button) {
    }

    public virtual void PopupHide(GameObject button) {
    }
}
