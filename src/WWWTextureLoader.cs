/*
 * Create adds this component to a new GameObject; LoadTexture starts a coroutine that downloads
 * the URL and raises OnLoad with the texture, or with null on error.
 */
using UnityEngine;
using System.Collections;

public class WWWTextureLoader : MonoBehaviour {
	public event System.Action<Texture2D> OnLoad = a => {};
	private string _url;
	
	public static WWWTextureLoader Create () {
		return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
	}
	
	public void LoadTexture(string url) {
		_url = url;
		StartCoroutine(LoadCoroutin());
	}
	
	IEnumerator LoadCoroutin() {
		WWW www = new WWW(_url);
		yield return www;
		
		if(www.error == null) {
			OnLoad(www.texture);
		} else {
			OnLoad(null);
		}
		www.Dispose();
	}
}
