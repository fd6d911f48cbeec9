/*
 * Base class for every test class here. Its constructor clears the engine, saved prefs and the
 * static flags the game reads, and sends console output into Log, where tests look for platform
 * calls. Tests run one at a time because all of this, like Time.timeScale, is process-wide static
 * state that parallel tests would overwrite.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and prefs; Log keeps what the stand-ins log.
public abstract class Scene {
    protected readonly StringWriter Log = new StringWriter();

    protected Scene() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GameController.gameState = GameController.GameState.Ready;
        GameSettingManager.IsGameTestFlag = false;
        QualityManager.WillShowFx = true;
        UICamera.hoveredObject = null;
        UI_Loading.curprogress = 0;
        Console.SetOut(Log);
    }

    protected static void Frames(int count, float deltaTime = 0.1f) {
        for (int i = 0; i < count; i++) {
            Engine.Frame(deltaTime);
        }
    }

    // SoundManager with the named AudioSources in its private fields.
    protected static AudioSource[] Sounds(params string[] names) {
        var sources = Array.ConvertAll(names, n => new GameObject(n).AddComponent<AudioSource>());
        Program.Add<SoundManager>("Sound", m => {
            for (int i = 0; i < names.Length; i++) {
                // Each name must match a private instance field of SoundManager. For any other
                // name GetField returns null and SetValue then throws.
                typeof(SoundManager).GetField(names[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m, sources[i]);
            }
        });
        return sources;
    }
}
