/*
 * Shows a loading label whose trailing dots cycle from none to three. awakeInit publishes the
 * instance in inst, and on and off show and hide the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllLoadingScreen : MonoBehaviour
{
	public static AllLoadingScreen inst;

	public Text loadText;

	public bool isON;

	private string loadStr = string.Empty;

	private float t;

	private int m;

	public void awakeInit()
	{
		inst = this;
	}

	private void Start()
	{
		loadStr = L.g("読込中です");
		loadText.text = loadStr;
	}

	public void on()
	{
		base.gameObject.SetActive(true);
		isON = true;
	}

	public void off()
	{
		base.gameObject.SetActive(false);
		isON = false;
	}

	private void Update()
	{
		t += Time.deltaTime;
		if (t > 0.4f)
		{
			t = 0f;
			if (m == 0)
			{
				loadText.text = loadStr + ".";
				m = 1;
			}
			else if (m == 1)
			{
				loadText.text = loadStr + "..";
				m = 2;
			}
			else if (m == 2)
			{
				loadText.text = loadStr + "...";
				m = 3;
			}
			else if (m == 3)
			{
				loadText.text = loadStr;
				// The next cycle starts at 0.1 s, so the bare label lasts about 0.3 s, while each
				// dotted step lasts 0.4 s.
				t = 0.1f;
				m = 0;
			}
		}
	}
}
