/*
 * Captures the rendered screen to a PNG in the temporary cache, then hands the file to NativeShare
 * with fixed subject and text; OnShare starts this coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SocialShare : MonoBehaviour
{
	public static SocialShare Inst;
	public Texture2D gameIcon;

	private void Awake()
	{
		Inst = this;
	}

	public void OnShare()
	{
		StartCoroutine(TakeSSAndShare());
	}

	IEnumerator TakeSSAndShare()
	{
		// ReadPixels runs after rendering finishes, so it copies the completed frame; each share
		// overwrites the same file.
		yield return new WaitForEndOfFrame();

		Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		ss.Apply();

		string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
		File.WriteAllBytes(filePath, ss.EncodeToPNG());

		// To avoid memory leaks
		Destroy(ss);


		new NativeShare().AddFile(filePath)
			.SetSubject("Subject goes here").SetText("Hello world!")
			.Share();
	}
}
