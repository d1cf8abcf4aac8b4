/*
 * Scrolls the camera vertically with touch drags, keeps coasting after release, and clamps it
 * between cameraYMin and a ceiling of 128 units per best floor. The camera height also drives
 * background parallax, the sky tints and the BGM change. Start restores the saved height, and
 * saveAllSaveFunc writes it back to slot 13. Each Update runs the per-finger touch logic first,
 * then the clamp, then the background updates. A quick double tap near the top tweens the camera
 * to the ceiling with DOTween, and drag and coasting are ignored while topOn is set.
 */
using DG.Tweening;
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	public static GameCamera inst;
	public BackAnime_Thread backAnime_Thread;
	public Camera gameCamera;
	public CamrraScriptExt camrraScriptExt;
	public Vector3 lt;
	public Vector3 ltd;
	public SpriteRenderer backSoraSR, backSora2SR;
	public Transform haikeiYama1;
	public Transform haikeiYama2;
	public Transform haikeiYama3;
	public Transform haikeiMori;
	float haikeiYama1FirstY, haikeiYama2FirstY, haikeiYama3FirstY, haikeiMoriFirstY;
	public MainGameUI mainUIC;
	RectTransform mainUIRT;
	MyManager myManaC;
	MainParameMana mainParaManaC;

	public const float cameraYMin = 70;
	const float yuugataY1 = 124700f;
	const float yuugataY2 = 127200f;

	void Awake()
	{
		inst = this;
	}
	bool iosandroidDevice;
	Transform TF;
	float globalDY;

	void Start()
	{
		TF = transform;
		mainUIRT = mainUIC.transform as RectTransform;
		mainParaManaC = mainUIC.mainParaMana;
		myManaC = mainParaManaC.mainC.myMana;
		Vector3 now = TF.position;
		now.y = gameCamera.orthographicSize;
		TF.position = now;
		lt = gameCamera.ViewportToWorldPoint(new Vector3(0, 1.2f));
		ltd = gameCamera.ViewportToWorldPoint(new Vector3(-0.02f, 1.25f));

		// A value of -1 means slot 13 holds nothing, so the height is read from the ES2 key
		// instead, and that key is then deleted.
		float readCameraY = (float)DataVFennozo81Wrapper.inst.getPto15(13);
		if (readCameraY == -1)
		{
			readCameraY = ES2Load.LoadFloat(0, "gameCameraPosY");
			ES2Load.Delete("gameCameraPosY");
		}
		now.y = readCameraY;
		TF.position = now;
		haikeiYama1FirstY = haikeiYama1.position.y;
		haikeiYama2FirstY = haikeiYama2.position.y;
		haikeiYama3FirstY = haikeiYama3.position.y;
		haikeiMoriFirstY = haikeiMori.position.y;

		iosandroidDevice = true;

		// Unlike Update, this uses the raw Y without subtracting cameraYMin, so y = 125950 gives a
		// BGM value of 0.5.
		float readCameraYHenkou = readCameraY - yuugataY1;
		AudioMana.inst.bgmHeni(readCameraYHenkou / 2500);

		backAnime_Thread.init();
	}

	public void saveAllSaveFunc()
	{
		DataVFennozo81Wrapper.inst.setPto15notSave(13, TF.position.y);
	}

	float backSoraTime = 4;
	/// <summary>
	/// Per-finger state: 0 means not tracked, 1 means it began inside the game area, 2 means the
	/// first move was seen, and 3 or more means dragging. Only finger IDs 0 to 3 are tracked.
	/// </summary>
	int[] tTouchOn = new int[4];
	Vector3[] tMousePos = new Vector3[4];
	Vector3[] tMouseFirstPos = new Vector3[4];

	bool topOn;
	Vector3 daburuKurikku1;
	Vector3 daburuKurikku2;
	float time;
	public GameCamera_ResetAnime resetAnime;

	void Update()
	{
		time += Time.deltaTime;

		resetAnime.UPD();

		bool anyOn = false;
		float up = 0, down = 0;

		if (MainTuchCheck.inst.IsGameTouch())
		{
			for (int j = 0; j < AppTouchUtil.TouchCount(); j++)
			{
				AppTouch touch = AppTouchUtil.GetTouch(j);
				if (touch == null)
				{
					break;
				}

				int fingerID = touch.FingerID;
				if (fingerID >= tTouchOn.Length)
				{
					continue;
				}
				Vector2 pos = touch.Vec2;

				if (touch.Info == TouchPhase.Began)
				{
					if (cameraInY(pos) && bottomUIKyoukai(pos))
					{
						tTouchOn[fingerID] = 1;
						tMouseFirstPos[fingerID] = tMousePos[fingerID] = pos;
						onTopDaburuClick(pos);
					}
					else
					{
						tTouchOn[fingerID] = 0;
					}
				}
				else if (tTouchOn[fingerID] >= 1)
				{
					if (touch.Info == TouchPhase.Ended || touch.Info == TouchPhase.Canceled)
					{
						tTouchOn[fingerID] = 0;
					}
					else
					{
						if (tTouchOn[fingerID] == 2)
						{
							// The distance is taken from the position saved at state 2. Past 26
							// scaled units the finger becomes a drag.
							float dy = -(pos.y - tMouseFirstPos[fingerID].y);
							dy *= ScreenRate.screenRate_x;

							float dyy = dy >= 0 ? dy : -dy;

							if (dyy > 26)
							{
								tTouchOn[fingerID] = 3;
							}
						}
						if (tTouchOn[fingerID] >= 3)
						{
							//この瞬間触っているなら
							float dy = -(pos.y - tMousePos[fingerID].y);
							dy *= ScreenRate.screenRate_x;
							if (dy > up)
							{
								up = dy;
							}
							if (dy < down)
							{
								down = dy;
							}
							anyOn = true;
						}
						if (tTouchOn[fingerID] == 1)
						{
							tMouseFirstPos[fingerID] = pos;
							tTouchOn[fingerID] = 2;
						}
						// With a single touch held, anyOn is set even before the drag threshold.
						// dm is then 0, so globalDY becomes 0 and coasting stops.
						if (AppTouchUtil.TouchCount() == 1)
						{
							anyOn = true;
						}

						tMousePos[fingerID] = pos;
					}
				}
			}
		}

		// Moving a finger down 10 px gives dy = 10, so up = 10, dm = -10, and the camera rises by
		// 10.
		float dm = -(up + down);
		if (!topOn)
		{
			if (anyOn)
			{
				Vector3 now = TF.position;
				now.y -= dm;
				TF.position = now;
				globalDY = dm;
			}
			else
			{
				Vector3 now = TF.position;
				now.y -= globalDY;
				TF.position = now;
				// Inertia decays by 4·deltaTime of itself each frame, about 6.7% per frame at 60
				// fps.
				globalDY -= globalDY * 4 * Time.deltaTime;
			}
		}

		// For example, bestFloor 10 gives a ceiling of 1280. The clamp runs every frame, including
		// during the top tween.
		float bestPos = DataVFennozo81Wrapper.bestFloor * 128;
		if (TF.position.y < cameraYMin)
		{
			Vector3 now = TF.position;
			now.y = cameraYMin;
			TF.position = now;
		}
		else if (TF.position.y > bestPos)
		{
			Vector3 now = TF.position;
			now.y = bestPos;
			TF.position = now;
		}
		Vector3 pw = TF.position;
		backSoraSR.transform.setPosXY(pw);
		backSora2SR.transform.setPosXY(pw);
		float gy = TF.position.y - cameraYMin;
		// Parallax is only recomputed below 900 units above the minimum. Higher up, the layers
		// stay where they last were.
		if (gy < 900)
		{
			Vector3 now;
			now = haikeiYama1.position;
			now.y = haikeiYama1FirstY + gy * 0.38f;
			haikeiYama1.position = now;
			now = haikeiYama2.position;
			now.y = haikeiYama2FirstY + gy * 0.30f;
			haikeiYama2.position = now;
			now = haikeiYama3.position;
			now.y = haikeiYama3FirstY + gy * 0.24f;
			haikeiYama3.position = now;
			now = haikeiMori.position;
			now.y = haikeiMoriFirstY + gy * 0.09f;
			haikeiMori.position = now;
		}

		backSoraTime += Time.deltaTime;
		// This runs at most every 0.7 s, except inside the yuugataY1 to yuugataY2 band, where it
		// runs every frame.
		if (backSoraTime > 0.7f || (gy >= yuugataY1 && gy <= yuugataY2))
		{
			backSoraTime = 0;
			float henkou = gy - yuugataY1;
			AudioMana.inst.bgmHeni(henkou / 2500);

			if (henkou > 0)
			{
				// Alpha ramps from 0 to 1 over the first 2500 units above yuugataY1. The tint
				// reaches its 0.1 cap at 10000 units.
				float alpha = henkou / 2500;
				if (alpha > 1)
				{
					alpha = 1;
				}
				float tint = henkou / 100000;
				if (tint > 0.1)
				{
					tint = 0.1f;
				}
				Color col = backSora2SR.color;
				col.r = 1 - tint; col.g = 1 - tint; col.b = 1 - tint * 0.5f; col.a = alpha;
				backSora2SR.color = col;
				if (backSora2SR.gameObject.activeInHierarchy == false)
					backSora2SR.gameObject.SetActive(true);

			}
			else
			{
				if (backSora2SR.gameObject.activeInHierarchy)
					backSora2SR.gameObject.SetActive(false);
			}

			if (gy > yuugataY2)
			{
				if (backSoraSR.gameObject.activeInHierarchy)
					backSoraSR.gameObject.SetActive(false);

			}
			else
			{
				if (backSoraSR.gameObject.activeInHierarchy == false)
					backSoraSR.gameObject.SetActive(true);
				// For example, gy = 50000 gives (1 - 0.5)·1.4 = 0.7. Near yuugataY1 the value goes
				// negative and is floored at 0.25.
				float ki = 1 - gy / 100000;
				Color col = backSoraSR.color;
				ki *= 1.4f;
				if (ki < 0.25f)
				{
					ki = 0.25f;
				}
				col.r = ki; col.g = ki * 0.5f + 0.5f;
				backSoraSR.color = col;
			}
		}
	}
	public float GetWariaiY()
	{
		float bestPos = DataVFennozo81Wrapper.bestFloor * 128;
		// Returns 0 at cameraYMin and 1 at the ceiling.
		return (TF.position.y - cameraYMin) / (bestPos - cameraYMin);
	}
	/// <summary>
	/// The previous tap is kept with its time in z. A second tap within √800 ≈ 28 screen px and
	/// 0.35 s counts as a double tap, but it only acts if it lands above the top jump line.
	/// </summary>
	void onTopDaburuClick(Vector3 t)
	{
		if (DataVFennozo81Wrapper.bestFloor < 4)
		{
			return;
		}
		if (topOn)
		{
			return;
		}
		daburuKurikku2 = daburuKurikku1;
		t.z = time;
		daburuKurikku1 = t;

		float x = daburuKurikku2.x - daburuKurikku1.x;
		float y = daburuKurikku2.y - daburuKurikku1.y;
		float d = x * x + y * y;
		if (d < 800)
		{
			float z = daburuKurikku1.z - daburuKurikku2.z;
			if (z < 0.35f)
			{

				float ti = gameCamera.ViewportToWorldPoint(Vector3.one).y;
				float tl = TopInfoUIMana.inst.GetTopJumpLine(gameCamera) - ti;
				Vector3 t2 = daburuKurikku1;
				t2.z = 1;
				t2 = gameCamera.ScreenToWorldPoint(t2);
				float j = t2.y - ti;
				if (tl < j)
				{
					globalDY = 0;
					topOn = true;
					float bestPos = DataVFennozo81Wrapper.bestFloor * 128;
					// yokubo2 is the number of floors left below the best floor. For example, with
					// 200 left, the factor is 0.8 and the tween lasts 200·0.035·0.8 = 5.6 s. The
					// factor is clamped to 0.3–1 so long distances scroll faster per floor.
					float yokubo = GetWariaiY() * DataVFennozo81Wrapper.bestFloor;
					float yokubo2 = DataVFennozo81Wrapper.bestFloor - yokubo;
					float yokubio3f = 1 - yokubo2 / 1000f;
					if (yokubio3f > 1)
					{
						yokubio3f = 1;
					}
					else if (yokubio3f < 0.3f)
					{
						yokubio3f = 0.3f;
					}
					float zen = yokubo2 * 0.035f * yokubio3f;
					TF.DOMoveY(bestPos, zen).SetEase(Ease.OutSine).OnComplete(() =>
					{
						globalDY = 0;
						topOn = false;
					});
				}
			}
		}
	}
	/// <summary>
	/// Returns true when the screen point falls within the camera's viewport height, 0 to 1.
	/// </summary>
	bool cameraInY(Vector3 mPos)
	{
		mPos = gameCamera.ScreenToWorldPoint(mPos);
		mPos = gameCamera.WorldToViewportPoint(mPos);
		if (mPos.y < 0 || mPos.y > 1)
		{
			return false;
		}
		return true;
	}
	bool bottomUIKyoukai(Vector3 mPos)
	{
		mPos.z = 1;
		mPos = gameCamera.ScreenToWorldPoint(mPos);
		// The UI lines are scaled by wa, the ratio of 1260 to the UI height. Touches below the
		// menu line are rejected, and touches below the bottom list line are rejected only while
		// that list is active.
		float wa = 1260 / mainUIRT.sizeDelta.y;
		float vie = gameCamera.ViewportToWorldPoint(Vector3.zero).y;
		float MenuTopLine = 21 * (wa * 3.524f - 2.524f) + vie;
		if (MenuTopLine > mPos.y)
		{
			return false;
		}
		float bottomListTopLine = 361 * (wa * 1.14f - 0.14f) + vie;
		if (bottomListTopLine < mPos.y || !BottomMainListWindowMana.IsActive())
		{
			return true;
		}
		return false;
	}

}
