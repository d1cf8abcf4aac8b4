/*
 * A shared loading overlay reached through the static inst after InitInst. Open fades in the label
 * and marks the overlay as in use. Close hides it at once, or after a 0.15 s fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadBackCanvas : MonoBehaviour {
	public static LoadBackCanvas inst;

	public Text loadText;

	private bool inUseNow;

	public void InitInst() {
		inst = this;
	}

	private void Start() {
		loadText.text = L.g("読込中です");
	}

	public void Open(float firstDelayTime,TweenCallback func) {
		// When idle, the callback waits firstDelayTime; when already open, it runs at once. Open
		// runs in both cases.
		if(!inUseNow) {
			DOVirtual.DelayedCall(firstDelayTime, func);
		} else {
			func();
		}
		Open();
	}

	public void Open() {
		if(inUseNow) {
			// A second Open only logs a message and then carries on.
			Debug.Log("LoadBackCanvasエラー:現在どこかで使用中");
		}
		inUseNow = true;
		gameObject.SetActive(value: true);
		loadText.DOKill();
		loadText.setColorA(0f);
		loadText.DOFade(1f, 0.2f);
	}

	public void Close(bool FastClose) {
		if(FastClose) {
			loadText.DOKill();
			gameObject.SetActive(value: false);
			inUseNow = false;
		} else {
			loadText.DOKill();
			loadText.DOFade(0f, 0.15f).OnComplete(delegate {
				gameObject.SetActive(value: false);
				// On a slow close, the in-use flag clears only after the fade ends.
				inUseNow = false;
			});
		}
	}
}
