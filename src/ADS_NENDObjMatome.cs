/*
 * Shows and hides a native-ad panel: it fades the panel in once its image texture arrives, fades
 * it out on request and scrolls an advertiser name that is too long. offOn holds the last
 * requested state (-1 none yet, 1 on, 0 off) and turns a repeated request into a no-op. The on and
 * off flags mark a fade in progress, which Update advances. Outside a Japanese system language,
 * Awake disables the component and setChangeAOn returns at once.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Uween;


public class ADS_NENDObjMatome : MonoBehaviour
{
	public UnityEngine.UI.Text prText;
	public UnityEngine.UI.Text nameText;

	public UnityEngine.UI.Image back2;
	public UnityEngine.UI.Image backPR;
	public UnityEngine.UI.Image back;

	public UnityEngine.UI.RawImage adImage;

	public RectTransform nameRT;

	bool off = false;
	public delegate void OffFunc();
	public OffFunc tofffunc;

	/// <summary>
	/// Target scale of the pop tween. The tween starts 10% larger (0.792) and settles to 0.72 over
	/// 0.2 seconds after a short delay.
	/// </summary>
	float scaleAD = 0.72f;

	bool matomeOn = true;
	private void Awake()
	{
		if (Application.systemLanguage != SystemLanguage.Japanese)
		{
			matomeOn = false;
		}
		if (!matomeOn)
		{
			this.enabled = false;
		}
	}

	/// <summary>
	/// Base alpha of each background image; setColorA multiplies these, so a factor of 0.5 gives
	/// back2 0.35, backPR 0.5 and back 0.2.
	/// </summary>
	float back2a = 0.7f;
	float backPRa = 1f;
	float backa = 0.4f;

	public void setColorA(float aw)
	{
		// Clamping to 0..1 lets the fade formulas in Update overshoot without producing negative
		// alphas or alphas above the base.
		if (aw < 0f)
		{
			aw = 0f;
		}
		else if (aw > 1f)
		{
			aw = 1f;
		}

		Color c2 = back2.color;
		c2.a = back2a * aw;
		back2.color = c2;

		c2 = back.color;
		c2.a = backa * aw;
		back.color = c2;

		c2 = backPR.color;
		c2.a = backPRa * aw;
		backPR.color = c2;



		c2 = prText.color;
		c2.a = 1f * aw;
		prText.color = c2;
		c2 = nameText.color;
		c2.a = 1f * aw;
		nameText.color = c2;

		c2 = adImage.color;
		c2.a = 1f * aw;
		adImage.color = c2;

	}

	int offOn = -1;

	#region publicデータ
	bool on = true;

	public void setChangeAOn()
	{
		if (!matomeOn)
		{
			return;
		}
		// A second on request is ignored, so a running fade-in or scroll is not restarted.
		if (offOn == 1)
		{
			return;
		}
		offOn = 1;

		on = true;
		off = false;
		time = 0f;
		// The panel starts partly visible at 0.4; Update raises this toward 1 once the ad texture
		// is present.
		setColorA(0.4f);
		gameObject.SetActive(true);
		textXXTime = textXXTime2 = 0f;
	}

	public void setChangeAOff(OffFunc offfunc)
	{
		if (offOn == 0)
		{
			return;
		}
		// Update runs this callback once the fade-out finishes; it replaces any earlier one.
		tofffunc = offfunc;
		offOn = 0;

		off = true;
		on = false;
		setColorA(1f);
		time = 0f;
		textXXTime = textXXTime2 = 0f;
	}

	/// <summary>
	/// During a fade-out this hides the panel at once and restores full alpha, without running the
	/// stored callback. Otherwise it only hides a panel that is on.
	/// </summary>
	public void tempOff()
	{
		if (off)
		{
			off = false;
			gameObject.SetActive(false);
			setColorA(1f);
		}
		else if (offOn == 1 && gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Re-shows a panel hidden by tempOff, jumping past any unfinished fade-in to full alpha.
	/// </summary>
	public void tempOn()
	{
		if (offOn == 1)
		{
			if (on)
			{
				on = false;
				setColorA(1f);
			}
			if (!gameObject.activeInHierarchy)
			{
				gameObject.SetActive(true);
			}
		}
	}

	public void action()
	{
		// The pop only plays when the panel is idle: fade-in is done and no fade-out is running.
		if (offOn == 1 && !on && !off)
		{
			FluentSyntax.Delay(TweenSXY.Add(gameObject, 0.2f, scaleAD).From(scaleAD* 1.1f), 0.045f);
		}
	}
	#endregion

	#region coroutine用メンバ
	float time;

	#endregion
	void Update()
	{
		if (off)
		{
			time += Time.deltaTime;
			// The fade-out is quadratic over 2.4 s. At 1.2 s, x is 0.25 and alpha is 0.75. x
			// reaches 0.97 at about 2.36 s, when the panel is hidden and alpha is reset for the
			// next show.
			float x = time / 2.4f;
			x = x * x;
			setColorA(1f - x);
			if (x >= 0.97f)
			{
				off = false;
				gameObject.SetActive(false);
				setColorA(1f);
				if (tofffunc != null)
				{
					tofffunc();
				}
			}
			return;
		}
		else if (on)
		{
			// The fade-in clock waits for the ad texture, so the panel stays at 0.4 alpha until
			// then. After that, alpha rises linearly from 0.4 to 1 over 0.2 s.
			if (adImage.texture != null)
			{
				time += Time.deltaTime;
				float x = time / 0.2f;
				if (x >= 1f)
				{
					on = false;
					setColorA(1f);
					FluentSyntax.Delay(TweenSXY.Add(gameObject, 0.2f, scaleAD).From(scaleAD * 1.1f), 0.05f);
				}
				else
				{
					setColorA(0.4f + x * 0.6f);
				}
			}
			return;
		}
		else
		{
			//名前が右から左へゆっくり流れる
			textXXTime2 += Time.deltaTime;
			// Scroll steps run at about 0.06 s intervals; textXXTime2 holds the time since the
			// last step.
			if (textXXTime2 > 0.06f)
			{
				float zensyu = nameText.preferredWidth;
				float maxW = textMaxW;
				if (zensyu > maxW)
				{
					// The overflow, capped at 50, sets both distance and speed. For example, a
					// preferred width of 276 gives a gap of 32 and a speed factor of
					// 32/50*0.15+0.85 = 0.946.
					float gap = zensyu - maxW + 2f;
					if (gap > 50f)
					{
						gap = 50f;
					}
					float senn = gap / 50f * 0.15f + 0.85f;
					// This range test treats the initial -0.01 as not yet recorded, so the first
					// overflowing step captures the name's resting x.
					if (textInitX <= 0f && textInitX >= -0.1f)
					{
						textInitX = nameRT.localPosition.x;
					}
					Vector3 to = nameRT.localPosition;
					float sin = Mathf.Sin(textXXTime * 1.2f * senn);
					// Only the negative half of the sine moves the name left. During the positive
					// half the name rests at its start and the clock advances twice as fast, which
					// shortens the pause.
					if (sin > 0f)
					{
						sin = 0f;
						textXXTime += textXXTime2;
					}
					to.x = textInitX + sin * gap;
					nameRT.localPosition = to;
					textXXTime += textXXTime2;
				}
				else if (!(textInitX <= 0f && textInitX >= -0.1f))
				{
					Vector3 to = nameRT.localPosition;
					to.x = textInitX;
					nameRT.localPosition = to;
				}
				textXXTime2 = 0f;
			}
		}
	}
	float textInitX = -0.01f;
	float textXXTime;
	float textXXTime2;

	float textMaxW = 246f;
}
