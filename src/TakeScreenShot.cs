/*
 * Captures the full screen as a PNG, saves it in the native screenshot directory under a
 * timestamped name, and hands the path to PluginManager for sharing.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class TakeScreenShot : MonoBehaviour
{
	private bool takeHiResShot = false;

	public static TakeScreenShot Instance;


	int width = 720;
	int height = 1280;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		// Capture size follows the real screen; the 720x1280 defaults apply only before Start
		// runs.
		width = Screen.width;
		height = Screen.height;
	}

	public static string ScreenShotPath ()
	{
		var dirPath = PluginManager.Instance.getScreenShotDirectory ();
		// Names have one-second resolution, so two shots in the same second share a path and the
		// second overwrites the first.
		return string.Format ("{0}/screen_{1}.png", dirPath, DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
	}

	public void TakeHiResShot_ShareOnFB (int score)
	{
		takeHiResShot = true;
		StartCoroutine (MyScreenShot (score));
	}
	
	IEnumerator MyScreenShot (int score)
	{
		if (takeHiResShot)
		{
			// ReadPixels must wait until the frame has finished rendering, or it would read an
			// incomplete image.
			yield return new WaitForEndOfFrame ();
			var tex = new Texture2D (width, height, TextureFormat.RGB24, false);
			tex.ReadPixels (new Rect (0f, 0f, width, height), 0, 0);
			tex.Apply ();
			byte[] bytes = tex.EncodeToPNG ();
			Destroy (tex);
			string filename = ScreenShotPath ();
			File.WriteAllBytes (filename, bytes);
			PluginManager.Instance.shareMyScreenShot (filename);
			takeHiResShot = false;
		}
	}
}
