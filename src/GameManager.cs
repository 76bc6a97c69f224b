/*
 * Runs the level through one globally reachable instance. Start sorts checkpoints left to right,
 * gives every respawn listener to the nearest checkpoint at or left of it, runs the package-name
 * check and spawns the player at the leftmost checkpoint. KillPlayer, which hazards call, does
 * nothing while the controller's shield is active. Otherwise it plays the death sound, kills the
 * player, pauses camera following for half a second and then shows the game over screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class GameManager : MonoBehaviour
{
    public GameObject m_SpwanEffect2;
    public GameObject m_SpwanEffect1;

    public static GameManager Instance { get; private set; }
    public Player Player { get; private set; }
    public PlayerFollower Camera { get; private set; }

    CharacterController2D _controller;

    List<CheckPoint> _checkpoints;
    /// <summary>
    /// -1 means the scene has no checkpoints, and Start then spawns nothing.
    /// </summary>
    int _currentCheckpointIndex;
    public String GamePkg = "com.fennenia.flipmaster";
    public String key = "Test123";
    /// <summary>
    /// Static, so the count persists across scene reloads and rises once per Start.
    /// </summary>
    public static int reloadCount = 0;
    private bool isPlayerAuthentic;

    public void Awake()
    {
        Instance = this;
        _controller = FindObjectOfType<CharacterController2D>();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void ShowPlayerSpwanEffect()
    {
        var effect1 = Instantiate(m_SpwanEffect1, transform.position, transform.rotation);
        var effect2 = Instantiate(m_SpwanEffect2, transform.position, transform.rotation);

        Destroy(effect1, 0.5f);
        Destroy(effect2, 0.5f);

    }

    static int NumberOfLoads = 0;

    public void Start()
    {
        reloadCount++;
        // Sorting by x makes index 0 the leftmost checkpoint, which is where the player first
        // spawns.
        _checkpoints = FindObjectsOfType<CheckPoint>().OrderBy(t => t.transform.position.x).ToList();
        _currentCheckpointIndex = _checkpoints.Count > 0 ? 0 : -1;

        Player = FindObjectOfType<Player>();
        Camera = FindObjectOfType<PlayerFollower>();

        var listeners = FindObjectsOfType<MonoBehaviour>().OfType<IPlayerRespawnListener>();

        foreach (var listener in listeners)
        {
            // Scans from the rightmost checkpoint leftward and stops at the first whose x is not
            // greater than the listener's. For example, with checkpoints at x=0 and x=10, a
            // listener at x=7 goes to the one at 0. A listener left of every checkpoint gets none.
            for (int i = _checkpoints.Count - 1; i >= 0; --i)
            {
                var distance = ((MonoBehaviour)listener).transform.position.x - _checkpoints[i].transform.position.x;
                if (distance < 0) continue;
                _checkpoints[i].AssignObjectToCheckPoint(listener);
                break;
            }
        }


        GameAuthenticCheck();

        if (_currentCheckpointIndex != -1)
            _checkpoints[_currentCheckpointIndex].SpawnPlayer(Player);
    }

    public void KillPlayer()
    {
        if (_controller.IsShieldActivited) return;
        SoundManager.Instance.PlayDieAudio();
        StartCoroutine(KillplayerCo());
    }

    private IEnumerator KillplayerCo()
    {
        Player.Kill();

        if (ObjectManager.Instance)
        {
            ObjectManager.Instance.SaveTheDeathIndex();
        }
        Camera.IsFollowing = false;
        // The camera holds still for 0.5 seconds and then resumes following before the game over
        // screen appears.
        yield return new WaitForSeconds(.5f);
        Camera.IsFollowing = true;

        UI_Manager.Instance.ShowGameOverScreen();
    }



    /// <summary>
    /// On Android, returns true and leaves isPlayerAuthentic unset when there is no activity, the
    /// package name is empty, or its En encoding with key differs from GamePkg. On success, and on
    /// every other platform, it sets isPlayerAuthentic and returns false.
    /// </summary>
    public bool GameAuthenticCheck()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            bool temp = true;
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            if (currentActivity != null)
            {
                String packageName = currentActivity.Call<String>("getPackageName");
                if (packageName != null && packageName.Length > 0)
                {
                    String name = En(packageName, key);
                    if (name.CompareTo(GamePkg) == 0)
                    {
                        temp = false;
                    }
                }
            }

            if (temp)
            {
                Debug.Log("Game Hacked");
                return true;
            }


            Debug.Log("Game is GOOD");

            isPlayerAuthentic = true;
            return false;
        }
        else
        {
            isPlayerAuthentic = true;
            return false;
        }
    }

    public bool isPlayerAuth()
    {
        return isPlayerAuthentic;
    }

    /// <summary>
    /// XORs each character code of stringText with the key character at the same position, first
    /// lengthening the key by repetition to the text's length. XOR-ing the result again with the
    /// same key restores the text.
    /// </summary>
    public static string En(string stringText, string stringKey)
    {
        string newstring = string.Empty;

        // A key longer than the text is used unchanged, and only its first characters are read.
        int len = stringText.Length - stringKey.Length;
        if (len > 0)
        {
            // For a 20-character text and a 7-character key, len is 13, repeat is 1 and remainder
            // is 6, so the key grows to 7+7+6 = 20 characters.
            var repeat = len / stringKey.Length;
            var remainder = len % stringKey.Length;
            var newKey = stringKey;
            for (var i = 0; i < repeat; i++)
            {
                newKey += stringKey;
            }

            for (var i = 0; i < remainder; i++)
            {
                newKey += stringKey[i];
            }

            stringKey = newKey;

        }

        for (int i = 0; i < stringText.Length; i++)
        {
            int asciiValue = System.Convert.ToInt32(stringText[i]);
            int asciiValue1 = System.Convert.ToInt32(stringKey[i]);

            asciiValue ^= asciiValue1;

            newstring += char.ConvertFromUtf32(asciiValue);
        }

        return newstring;
    }
}
