/*
 * The base dialog, whose ShowDialog each concrete dialog overrides.
 */
using UnityEngine;

public class MyDialog : MonoBehaviour {

	public virtual void ShowDialog () {
		Debug.Log ("MyDialog - ShowDialog");
	}

}
