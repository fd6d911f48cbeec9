/*
 * Shows one character entry in a list and reports clicks on it. Reset stores the data, the list
 * index and an optional callback, then UpdateInfo reads the saved selection, mission value and
 * character state to set the icon, name, progress text, lock and new flag. ChangeSelectBg then
 * picks the background sprites from the selection and the lock state. Clicking an unselected entry
 * clears its new state and passes the index on.
 */
using UnityEngine;

public class CharacterItem : MonoBehaviour {

    public delegate void OnclickItem(int index);
    public UISprite BgSp;
    public UISprite IconSp;
    public UILabel targetLabel;
    public UILabel targetCompleteLabel;
    public UISprite NameSp;
    public UILabel NameLabel;
    public UISprite RightBg;
    public UISprite NewFlag;
    public UISprite LockSp;
    private CharacterData CurData;
    private int CurSelect;
    private int CurMissionValue;
    private int CurIndex;
    private int CurState;
    public OnclickItem DeleOnClickItem;

    public void Reset(CharacterData data, int index, OnclickItem clickfun = null) {
        CurData = data;
        CurIndex = index;
        DeleOnClickItem = clickfun;
        UpdateInfo();
    }

    public void UpdateInfo() {
        // With no data, the item keeps whatever it showed before.
        if (CurData == null) {
            return;
        }
        CurSelect = PlayerPrefsManager.GetCurCharacter();
        CurMissionValue = PlayerPrefsManager.GetTargetMissionValue();
        CurState = PlayerPrefsManager.GetCharacterState(CurData.ID);
        IconSp.spriteName = CurData.Icon;
        IconSp.MakePixelPerfect();
        NameLabel.text = CurData.Name;
        // Example: a value of 3 against a target of 5 shows "3/5" with the lock; a value of 5 or
        // more shows only "5" and hides the lock.
        if (CurMissionValue < CurData.Target) {
            targetLabel.text = string.Format("{0}/{1}", CurMissionValue, CurData.Target);
            targetLabel.alpha = 1;
            targetCompleteLabel.alpha = 0;
            LockSp.enabled = true;
        }
        else {
            targetCompleteLabel.text = string.Format("{0}", CurData.Target);
            targetLabel.alpha = 0;
            targetCompleteLabel.alpha = 1;
            LockSp.enabled = false;
        }
        if (CurData.Target == 0) {
            RightBg.alpha = 0;
        }
        else {
            RightBg.alpha = 1;
        }
        if (CurState == (int)GameDefine.CHARACTER.NEW) {
            NewFlag.alpha = 1;
        }
        else {
            NewFlag.alpha = 0;
        }
        ChangeSelectBg(CurSelect);
    }

    public void OnClickItem() {
        // The saved current character is compared with the list index, so both must use the same
        // numbering; clicking the selected entry does nothing.
        if (CurIndex == CurSelect) {
            return;
        }
        MonoSingleton<SoundManager>.Instance.PlayButtonEffect();
        // A new character becomes unlocked on its first click; the saved state stops later clicks
        // from counting again toward the unlock-character mission.
        if (CurState == (int)GameDefine.CHARACTER.NEW) {
            CurState = (int)GameDefine.CHARACTER.UNLOCK;
            PlayerPrefsManager.SetCharacterState(CurData.ID, CurState);
            NewFlag.enabled = false;
            MonoSingleton<GameController>.Instance.CurMissionManager.SaveMissionValue(GameDefine.MISSIONTYPE.UNLOCK_CHARACTER, 1);
            MyFlurry.CharacterSelect(CurData.ID);
        }
        // CurSelect is not changed here; the highlight moves only when ChangeSelectBg is called
        // with the new index.
        if (DeleOnClickItem != null) {
            DeleOnClickItem(CurIndex);
        }
    }

    /// <summary>
    /// Must run after CurMissionValue is read, since the unselected look depends on the lock state.
    /// </summary>
    public void ChangeSelectBg(int select) {
        CurSelect = select;
        if (select == CurIndex) {
            BgSp.spriteName = "Ball_Button_2";
            NameSp.spriteName = "character_name_01";
            RightBg.spriteName = "ball_text_1";
        }
        else {
            if (CurMissionValue < CurData.Target) {
                BgSp.spriteName = "Ball_Button_3";
                NameSp.spriteName = "character_name_02";
                RightBg.spriteName = "ball_text";
            }
            else {
                BgSp.spriteName = "Ball_Button_1";
                NameSp.spriteName = "character_name_02";
                RightBg.spriteName = "ball_text";
            }
        }
    }
}
