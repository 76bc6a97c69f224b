/*
 * Runs a horizontal player-selection carousel: Start scrolls the panel to the saved player, then
 * each frame Update finds the image nearest the centre marker and, once a drag has ended, eases
 * the panel until that image is centred, showing its name and updating the play or unlock button.
 * StartDrag and EndDrag, raised by the UI, switch the dragging flag that gates this snapping, and
 * playerIndex holds the current pick for other code through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoosePlayerSnap : MonoBehaviour
{
	public static ChoosePlayerSnap Instance;

	public RectTransform Panel;
	public Image[] PlayerList;
	public Image[] UnlockPlayerList;
	public RectTransform CentrePanel;

	public string[] PlayerNames;
	public Text PlayerNameText;

	private float[] distance;
	private int PlayerSpacing;
	[HideInInspector]
	public
	int playerIndex;

	/// <summary>
	/// Starts true, so no snapping happens until the first EndDrag.
	/// </summary>
	private bool dragging = true;
	private bool playerLerpComplete;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		int playerCount = PlayerList.Length;

		distance = new float[playerCount];

		// Spacing is the x gap between the parents of the first two images, so parents at 0 and
		// 400 give 400, and image 2 is centred at panel x -800; this needs at least two images.
		PlayerSpacing = (int)Mathf.Abs (PlayerList [1].transform.parent.GetComponent<RectTransform> ().anchoredPosition.x - PlayerList [0].transform.parent.GetComponent<RectTransform> ().anchoredPosition.x);

		PlayerManager.Instance.SetPlayer_PlayORUnlockButton (Player.Player_Index);
		if (Player.Player_Index > 0)
		{
			LerpToCurrentPlayer (Player.Player_Index * -PlayerSpacing);
			ShowPlayerName (Player.Player_Index);

		}
		else
		{
			playerLerpComplete = true;
		}
		SetPlayerVisiblity ();
	}


	public void SetPlayerVisiblity ()
	{
		for (int i = 0; i < PlayerList.Length; i++)
		{
			if (PlayerPrefManager.Instance.IsPlayerUnLocked (i))
			{
				PlayerList [i].gameObject.SetActive (true);
				UnlockPlayerList [i].gameObject.SetActive (false);
			}
			else
			{
				PlayerList [i].gameObject.SetActive (false);
				UnlockPlayerList [i].gameObject.SetActive (true);
			}
		}
	}


	// Update is called once per frame
	void Update ()
	{
		if (!playerLerpComplete)
		{
			LerpToCurrentPlayer (Player.Player_Index * -PlayerSpacing);
			return;
		}

		for (int i = 0; i < PlayerList.Length; i++)
		{
			distance [i] = Mathf.Abs (CentrePanel.transform.position.x - PlayerList [i].transform.position.x);
		}

		// min is one of the array's own values, so the exact comparison below matches it; on a tie
		// the later index wins.
		float min = Mathf.Min (distance);

		for (int j = 0; j < PlayerList.Length; j++)
		{
			if (min == distance [j])
			{
				playerIndex = j;
			}
		}

		if (!dragging)
		{
			LearpToPlayer (playerIndex * -PlayerSpacing);
			ShowPlayerName (playerIndex);
			PlayerManager.Instance.SetPlayer_PlayORUnlockButton (playerIndex);
		}
	}

	public int GetPlayerIndex ()
	{
		return playerIndex;
	}


	/// <summary>
	/// Each frame moves the panel by a deltaTime*10 fraction of the remaining gap, about a sixth at
	/// 60 fps, so it eases in and never lands exactly on the target.
	/// </summary>
	void LearpToPlayer (int destionPositionX)
	{
		float newX = Mathf.Lerp (Panel.anchoredPosition.x, destionPositionX, Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2 (newX, Panel.anchoredPosition.y);

		Panel.anchoredPosition = newPosition;

	}

	void LerpToCurrentPlayer (int destionPositionX)
	{
		float newX = Mathf.Lerp (Panel.anchoredPosition.x, destionPositionX, Time.deltaTime * 10f);
		Vector2 newPosition = new Vector2 (newX, Panel.anchoredPosition.y);
		Panel.anchoredPosition = newPosition;

		float difference = Panel.anchoredPosition.x - destionPositionX;
		if (difference < 0.5f)
		{
			playerLerpComplete = true;
		}
	}

	void ShowPlayerName (int position)
	{
		PlayerNameText.text = PlayerNames [position];
	}

	public void StartDrag ()
	{
		dragging = true;
	}

	public void EndDrag ()
	{
		dragging = false;
	}

	public void DisbleUnlockPlayerImage (int playerIndex)
	{
		UnlockPlayerList [playerIndex].gameObject.SetActive (true);
	}
}
