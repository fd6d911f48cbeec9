/*
 * Shows a loading screen whose slider rises one percent per frame through the static curprogress.
 * At 100 the screen hides itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Loading : MonoBehaviour {

	public static int tipsindex;
    public UISlider slider;
    public bool IsShowing;
    public void enable()
    {
        IsShowing = true;
        NGUITools.SetActive(gameObject, true);
    }

    public static int curprogress = 0;
    private void Update()
    {
        curprogress++;
        if (curprogress >= 100)
        {
            curprogress = 100;
        }
        slider.value = curprogress / 100f;
        if (curprogress >= 100)
        {
            disable();
        }
    }

    /// <summary>
    /// Hiding also sets up background music and shows the platform feature view when Guide_Upgrade
    /// is false.
    /// </summary>
    public void disable()
    {
        IsShowing = false;
        NGUITools.SetActive(gameObject, false);

        MonoSingleton<SoundManager>.Instance.InitBgm();
        if (!PlayerPrefsManager.Guide_Upgrade)
        {
            Platform.ShowFeatureView();
        }
    }
}
