using UnityEngine;

/// <summary>
/// Holds the first instance to wake as Instance; values read in Start are cached, while the getters
/// below always read PlayerPrefs directly.
/// </summary>
public partial class PlayerPrefManager : MonoBehaviour {
	
	 [HideInInspector] public float m_BGM_Volume;
	 [HideInInspector] public float m_FX_Volume;
     [HideInInspector] public int m_GameLaunches;
	
	void Start () {
		// PlayerPrefs returns 0 for a key never set, so a first run starts with both volumes at 0.
		m_BGM_Volume = PlayerPrefs.GetFloat("BGM_Volume");
		m_FX_Volume = PlayerPrefs.GetFloat("FX_Volume");
		m_GameLaunches = PlayerPrefs.GetInt("GAME_LAUNCHES");
	}
	
	//int
	/// <summary>
	/// Only writes the value; nothing here increments it, so the caller supplies the new count.
	/// </summary>
	public void UpdateGameLaunches(int launches){
		PlayerPrefs.SetInt("GAME_LAUNCHES", launches);
	}
	public void UpdateGamePlayCount(int count){
		PlayerPrefs.SetInt("GAME_PLAYCOUNT", count);	
	}
	
	
	public int GetCoinsCollected(){
		return PlayerPrefs.GetInt("COINSCOLLECTED");
	}
	
	public void UpdateCoinsCollected(int cscollected){
		PlayerPrefs.SetInt("COINSCOLLECTED", cscollected);	
	}

	public int GetTotalCoins(){
		return PlayerPrefs.GetInt("TOTALCOINS");
	}
	
	public void UpdateTotalCoins(int totalCoins){
		PlayerPrefs.SetInt("TOTALCOINS", totalCoins);	
	}
	
	
}
