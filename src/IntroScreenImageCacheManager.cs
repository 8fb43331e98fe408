using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Downloads each icon of the intro screen's list once and keeps it on disk, named by a hash of its url.
/// </summary>
public class IntroScreenImageCacheManager : MonoBehaviour
{
	private static IntroScreenImageCacheManager instance;

	public static IntroScreenImageCacheManager Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject ("Default IntroScreenImageCacheManager");
				instance = go.AddComponent<IntroScreenImageCacheManager> ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Shows the icon and the name on the button; the intro screen passes no target, callback nor market url.
	/// </summary>
	public void getImageCache (IntroScreenButton button, string iconUrl, GameObject target, string callback, string appName, string marketUrl)
	{
		StartCoroutine (loadImage (button, iconUrl, appName));
	}

	IEnumerator loadImage (IntroScreenButton button, string iconUrl, string appName)
	{
		string path = Application.persistentDataPath + "/introimgcache/";
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}
		path += Utils.ToHash (iconUrl);

		Texture2D texture = null;
		if (File.Exists (path)) {
			texture = new Texture2D (2, 2, TextureFormat.ARGB32, false);
			texture.LoadImage (File.ReadAllBytes (path));
		} else {
			WWW www = new WWW (iconUrl);
			yield return www;
			if (string.IsNullOrEmpty (www.error) && www.texture != null) {
				File.WriteAllBytes (path, www.bytes);
				texture = www.texture;
			} else {
				Debug.LogWarning ("Icon not loaded : " + iconUrl + " " + www.error);
			}
		}

		button.setImageAndLabel (texture, appName);
	}
}
