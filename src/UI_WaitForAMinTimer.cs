/*
 * Countdown dialog that, on reaching 0, opens the no-jems play-again panel. Its state is static,
 * so a running or finished countdown carries over. ShowDialog does not restart a running
 * countdown, and once the count is at 0 it goes straight to the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WaitForAMinTimer : MyDialog
{
	public static UI_WaitForAMinTimer Instance;

	static int m_WaitTime = -1;
	public Text WaitTimerText;

	private static bool isRunning = false;


	void Awake () {
		Instance = this;
	}
    
	public void Reset_Dialog () {
		StopAllCoroutines ();
		m_WaitTime = -1;
		isRunning = false;        
	}     

	public override void ShowDialog ()
	{
		if (m_WaitTime == 0) {
			UI_NoJems_WatchVideoOrWait.Instance.EnableNoJems_PlayAgainPanel();
			return;
		}

		if (isRunning == false) {
			// Starts at 91 because the value is decremented before the first display.
			m_WaitTime = 91;
			StartCoroutine (TimeCounter ());
		}
  	}    
			
	private  IEnumerator TimeCounter () {
		isRunning = true;
		while (m_WaitTime >= 1) {
			m_WaitTime--;
			if (m_WaitTime > 60) {
				int min = m_WaitTime / 60;
				WaitTimerText.text = "" + min + ":" + (m_WaitTime - 60);
			} else {
				WaitTimerText.text = "00:" + m_WaitTime;
			}
			yield return new WaitForSeconds (1.0f);
		}
		isRunning = false;
		UI_NoJems_WatchVideoOrWait.Instance.EnableNoJems_PlayAgainPanel();        
	}
        

}
