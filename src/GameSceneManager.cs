/*
 * Switches a scene between a home screen and a run screen and sets a 60 fps frame cap. A static
 * flag, set before a scene reload, decides which screen opens on the next Start. Showing the run
 * screen clears that flag again, so each request opens the run screen only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour {
    public static GameSceneManager Instance = null;
    public GameObject homeScreen;
    public GameObject runScreen;
    /// <summary>
    /// Static, so it keeps its value across scene reloads. Its default of false means a fresh
    /// launch opens the home screen.
    /// </summary>
    public static bool activteRunScreenOnStart;
    private int targetFPS = 60;

    // Use this for initialization
    private void Awake() {
        Instance = this;
        // Unity ignores Application.targetFrameRate while vSyncCount is non-zero, so vsync is
        // turned off first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = targetFPS;
    }

    void Start () {
        PlayerPrefManager.Instance.IncreamentGamePlayCount();
        if (activteRunScreenOnStart)
        {
            ActivateRunScreen();
        }
        else
        {
            ActivateHomeScreen();
        }
    }

    public void ActivateHomeScreen() {
        homeScreen.SetActive(true);
        runScreen.SetActive(false);
    }

    public void ActivateRunScreen() {
        // Clearing the flag makes a later reload go back to the home screen unless
        // setRunScreenOnRestart asks for the run screen again.
        activteRunScreenOnStart = false;
        runScreen.SetActive(true);
        homeScreen.SetActive(false);
    }

    public void setRunScreenOnRestart(bool runScreen)
    {
        activteRunScreenOnStart = runScreen;
    }

}
