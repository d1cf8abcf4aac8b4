/*
 * Drives one pooled unit that walks across its floor, fights the enemies it meets, climbs at the
 * screen edge to the next floor, and removes itself when it dies or stops moving. setData
 * reinitialises a reused instance. Update runs game steps at a throttled rate based on accumulated
 * time, while FixedUpdate handles falling, vertical drift and jump arcs. The static
 * maxEnemyDeadFloor_okFloor is shared by all units as the highest floor they may occupy. A unit
 * above that floor goes through tukinukeOn, which either raises the limit or removes the unit.
 * Combat goes Attack → Enemy.DamageOn → one of the two damage handlers, and those handlers start
 * jump arcs.
 */
using System;
using UnityEngine;

public class My : MonoBehaviour
{
	/// <summary>
	/// Static, so it is filled from MainGame.inst only by the first instance's Awake, and all
	/// instances share it.
	/// </summary>
	private static MainGame mainC;

	private EnemyFloorManager enemyFloorMana;

	public bool on;

	private Sprite[] heroGra;

	private Camera gameCamera;

	public int myID;

	public float speed;

	private float tempSpeed;

	/// <summary>
	/// These readonly references are changed in place through set, kakeru, plu and mainasu, never
	/// replaced.
	/// </summary>
	public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0.0);

	public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0.0);

	private float allAttackKakuritu;

	private int mutekidame;

	private float wapuKakuritu;

	public bool dead;

	private float deadTime;

	public bool kaidan;

	private Effect effectC;

	private MyManager myManaC;

	private Transform myObjLayerTF;

	public int currentFloorNum;

	private float currentFloorY;

	private float nextFloorY;

	private float parentTiem;

	private Vector3 parentPos;

	public int muki = 1;

	public Rigidbody2D rigibody2D;

	public BoxCollider2D circleCollider2D;

	private bool notActiveFloor;

	/// <summary>
	/// The unit counts as off screen once its viewport y leaves the range -0.1 to 1.1. The x
	/// position is not checked.
	/// </summary>
	private float negativeMargin = -0.1f;

	private float positiveMargin = 1.1f;

	private int animeMode;

	private float animeTime;

	private float vecDY;

	private Enemy[] currentFloorEnemyA;

	/// <summary>
	/// The last sprite index applied. animeUpd compares against it so the same sprite is not
	/// reassigned every step.
	/// </summary>
	private int shownSpriteIndex = -1;

	private bool jumpON;

	private float jumpW;

	private float jumpBestH;

	private Vector2 jumpTempV2;

	private float jumpingTime;

	private float jumpTimeM;

	private bool skillDoping;

	private float skillDopingTime;

	private int skillDopingMode;

	private float item6KaitanSpeed = 1f;

	public SpriteRenderer spriteRenderer;

	private float skillDopingSpeedBairitu = 1f;

	private bool spriteROn = true;

	private float airTime;

	private float deadColorUpdTime;

	private float updateTime;

	/// <summary>
	/// Shared floor limit for all units. gameReset sets it to -1, and the code below only ever
	/// raises it.
	/// </summary>
	private static int maxEnemyDeadFloor_okFloor = -99;

	public static int zissouFloor_okFloor = 2200;

	public static void gameReset()
	{
		maxEnemyDeadFloor_okFloor = -1;
	}

	/// <summary>
	/// Returns false and raises the shared limit to the next floor when this floor's boss is dead,
	/// either found dead in the enemy array or flagged in enemyFloorBossDeadOn. Otherwise it marks
	/// the unit dead, removes it and returns true. Every caller stops its own work on a true
	/// result.
	/// </summary>
	private bool tukinukeOn()
	{
		Enemy[] floorEnemies = enemyFloorMana.enemyObjC[currentFloorNum];
		for (int i = 0; i < floorEnemies.Length; i++)
		{
			Enemy enemy = floorEnemies[i];
			if (enemy != null && enemy.floorBoss && enemy.dead)
			{
				maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
				return false;
			}
		}
		if (enemyFloorMana.enemyFloorBossDeadOn[currentFloorNum])
		{
			maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
			return false;
		}
		dead = true;
		if (currentFloorNum >= zissouFloor_okFloor)
		{
			mainC.topFloorLogo.OnMyTopFloor();
		}
		deleteObj();
		return true;
	}

	private void Awake()
	{
		if (mainC == null)
		{
			mainC = MainGame.inst;
		}
		enemyFloorMana = mainC.enemyFloorMana;
		effectC = mainC.effectC;
		myManaC = mainC.myMana;
		gameCamera = mainC.gameCamera;
		myObjLayerTF = myManaC.myObjLayer.transform;
	}

	/// <summary>
	/// Fully resets a pooled instance, so every field the step loops read must be reinitialised
	/// here. The one exception is shownSpriteIndex, which keeps its previous value.
	/// </summary>
	public void setData(Vector3 pos, int currentFloorNum, dataMyPrame param, bool dowahu = false, bool basaka = false, bool mazin = false)
	{
		base.gameObject.SetActive(value: true);
		on = true;
		base.transform.position = pos;
		this.currentFloorNum = currentFloorNum;
		// Raises the shared limit to the spawn floor. Example: with the limit at 5, a unit spawned
		// on floor 8 sets it to 8, so the unit is not removed on its first step.
		if (maxEnemyDeadFloor_okFloor < currentFloorNum || zissouFloor_okFloor < currentFloorNum)
		{
			maxEnemyDeadFloor_okFloor = currentFloorNum;
		}
		currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(currentFloorNum);
		nextFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum + 1);
		int id = param.id;
		// Sprite set and id are chosen in this order: dowahu, mazin, id -1 (changed to -2 if
		// basaka), then soldier sprites. Stats are chosen separately below, so basaka with any
		// other id keeps the soldier sprites and id but gets basaka stats.
		if (dowahu)
		{
			heroGra = mainC.heroGraMane.hero2;
			id = -9;
		}
		else if (mazin)
		{
			heroGra = mainC.heroGraMane.hero3;
			id = -3;
		}
		else if (id == -1)
		{
			heroGra = mainC.heroGraMane.hero;
			if (basaka)
			{
				id = -2;
			}
		}
		else
		{
			heroGra = mainC.heroGraMane.getSoldier(id);
		}
		spriteRenderer.sprite = heroGra[0];
		// Even floors start facing -1 and odd floors +1. localScale.x is the negative of muki so
		// the sprite faces the walking direction.
		if (currentFloorNum % 2 == 0)
		{
			muki = -1;
		}
		else
		{
			muki = 1;
		}
		currentFloorEnemyA = enemyFloorMana.GetEnemyA(currentFloorNum);
		myID = id;
		wapuKakuritu = myManaC.item42Wapu;
		Vector3 localScale = base.transform.localScale;
		// Example: param.speed 100 gives 139. For mazin that becomes min(139, 190) − 25 = 114,
		// then × 0.7 − 5 = 74.8, which is above the floor of 70, and finally item45MazinSpeed is
		// added.
		tempSpeed = param.speed * 1.34f + 5f;
		if (dowahu)
		{
			hp.set(param.hp);
			atk.set(param.atk);
			tempSpeed *= 0.9f;
			tempSpeed += 150f;
			localScale.x = -muki;
			localScale.y = 1f;
			spriteRenderer.color = GALBETIAColor.c1111;
		}
		else if (basaka)
		{
			hp.set(param.hp);
			hp.kakeru(3.0 * myManaC.item7BaersakaNouryoku);
			atk.set(param.atk);
			atk.kakeru(5.0 * myManaC.item7BaersakaNouryoku);
			tempSpeed *= 1.35f;
			tempSpeed += 5f;
			localScale.x = 1.45f * -muki;
			localScale.y = 1.45f;
			spriteRenderer.color = GALBETIAColor.c1045045;
		}
		else if (mazin)
		{
			hp.set(param.hp);
			hp.kakeru(18.0 * myManaC.item7BaersakaNouryoku);
			// Mazin hp ends up as param.hp × 18 × item7BaersakaNouryoku plus param.hp × 14. Attack
			// is built the same way with 10 and 5.
			hp.plu(param.hp.getKakeru(14.0));
			atk.set(param.atk);
			atk.kakeru(10.0 * myManaC.item7BaersakaNouryoku);
			atk.plu(param.atk.getKakeru(5.0));
			mutekidame = myManaC.item41MazinMukouDame;
			allAttackKakuritu = myManaC.item52allAttackMazin;
			wapuKakuritu += myManaC.item43WapuMazin;
			if (tempSpeed > 190f)
			{
				tempSpeed = 190f;
			}
			tempSpeed -= 25f;
			tempSpeed *= 0.7f;
			tempSpeed -= 5f;
			if (tempSpeed < 70f)
			{
				tempSpeed = 70f;
			}
			tempSpeed += myManaC.item45MazinSpeed;
			localScale.x = 2.1f * -muki;
			localScale.y = 2.1f;
			spriteRenderer.color = GALBETIAColor.c1111;
		}
		else
		{
			hp.set(param.hp);
			atk.set(param.atk);
			localScale.x = -muki;
			localScale.y = 1f;
			spriteRenderer.color = GALBETIAColor.c1111;
		}
		base.transform.localScale = localScale;
		setSpeed();
		// Clears motion, death and animation state left over from the instance's previous use.
		vecDY = (airTime = 0f);
		jumpON = false;
		deadColorUpdTime = (updateTime = 0f);
		dead = (kaidan = false);
		deadTime = 0f;
		spriteROn = (spriteRenderer.enabled = true);
		skillDopingSpeedBairitu = 1f;
		skillDoping = false;
		animeTime = 0f;
		animeMode = 0;
	}

	/// <summary>
	/// Floors below activeFloorMin get a 2.8× speed with no cap, plus 250 more for id -3. Active
	/// floors are capped at 540. Example: tempSpeed 139 at a multiplier of 1 gives 389.2 below the
	/// active range and 139 inside it.
	/// </summary>
	private void setSpeed()
	{
		if (currentFloorNum < enemyFloorMana.activeFloorMin)
		{
			notActiveFloor = true;
			speed = tempSpeed * 2.8f * skillDopingSpeedBairitu;
			if (myID == -3)
			{
				speed += 250f;
			}
		}
		else
		{
			speed = tempSpeed * skillDopingSpeedBairitu;
			if (speed > 540f)
			{
				speed = 540f;
			}
			notActiveFloor = false;
		}
	}

	private void animeLeft()
	{
		animeMode = 0;
	}

	private void animeUp()
	{
		animeMode = 1;
	}

	private void animeBack()
	{
		animeMode = 2;
	}

	private void animeDead()
	{
		animeMode = 3;
	}

	/// <summary>
	/// Modes 0–2 cycle three frames from bases 0, 3 and 6, and mode 3 shows frame 9, so heroGra
	/// needs at least 10 sprites. animeTime advances 3.5 per second of step time, which is about
	/// 0.29 s per frame.
	/// </summary>
	private void animeUpd(float delate)
	{
		int spriteIndex = 0;
		if (animeMode == 0)
		{
			spriteIndex = (int)animeTime % 3;
		}
		else if (animeMode == 1)
		{
			spriteIndex = 3 + (int)animeTime % 3;
		}
		else if (animeMode == 2)
		{
			spriteIndex = 6 + (int)animeTime % 3;
		}
		else
		{
			spriteIndex = 9;
		}
		if (spriteROn && shownSpriteIndex != spriteIndex)
		{
			spriteRenderer.sprite = heroGra[spriteIndex];
			shownSpriteIndex = spriteIndex;
		}
		animeTime += delate * 3.5f;
	}

	/// <summary>
	/// Uses &gt;= against the limits, while Update and FixedUpdate use &gt;, so a unit exactly on
	/// the limit floor is checked here when it starts to climb.
	/// </summary>
	private void kaidanOn()
	{
		if ((currentFloorNum >= maxEnemyDeadFloor_okFloor || currentFloorNum >= zissouFloor_okFloor) && tukinukeOn())
		{
			return;
		}
		kaidan = true;
		animeUp();
		enemyFloorMana.myKaidanOn(currentFloorNum);
		item6KaitanSpeed = myManaC.item6KaitanSpeed;
	}

	/// <summary>
	/// Moves the unit to the next floor, refreshes the cached floor data and speed, and reverses
	/// both muki and the sprite flip. On inactive floors it adds an upward vecDY of 60–100 and
	/// lifts the unit 4–14 units. On active floors it clears air state and reparents the unit under
	/// myObjLayerTF.
	/// </summary>
	private void kaidanOff_nextKaidan()
	{
		currentFloorNum++;
		currentFloorEnemyA = enemyFloorMana.GetEnemyA(currentFloorNum);
		currentFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(currentFloorNum);
		nextFloorY = enemyFloorMana.GetFloorY_EnemyOrMySetFloor(currentFloorNum + 1);
		setSpeed();
		muki *= -1;
		Vector3 localScale = base.transform.localScale;
		localScale.x *= -1f;
		base.transform.localScale = localScale;
		animeLeft();
		kaidan = false;
		if (notActiveFloor)
		{
			vecDY = 60f + UnityEngine.Random.value * 40f;
			Vector3 position = base.transform.position;
			position.y += 4f + UnityEngine.Random.value * 10f;
			base.transform.position = position;
		}
		else
		{
			vecDY = (airTime = 0f);
			jumpON = false;
			if (base.transform.parent != myObjLayerTF)
			{
				base.transform.parent = myObjLayerTF;
			}
		}
	}

	public void MyDamageOn(BigDoubleGALBETIA damage)
	{
		Vector3 position = base.transform.position;
		position.y += 20f;
		position.x += -muki * 10;
		if (spriteROn)
		{
			effectC.OnDamegeText(damage, position, 1);
		}
		// Each hit while mutekidame is positive is ignored in full and uses up one count, whatever
		// the damage size.
		if (mutekidame <= 0)
		{
			hp.mainasu(damage);
		}
		else
		{
			mutekidame--;
		}
		position = base.transform.position;
		if (hp <= 0.0)
		{
			dead = true;
			// Power in the range 0.9–1.15 scales the death arc. Example: at power 1 the arc moves
			// −muki × 19 units over 0.43 × (0.3 + 0.7) = 0.43 s.
			float deadPower = 0.9f + UnityEngine.Random.value * 0.25f;
			float deadTimeRate = deadPower * 0.3f + 0.7f;
			SetJump(-muki * 19f * deadPower, 20f + UnityEngine.Random.value * 3f, 0.43f * deadTimeRate);
			animeDead();
		}
		else
		{
			// A surviving unit is knocked back by 76 × power, with power in the range 0.8–1.25,
			// and its arc time grows with that power.
			float backPower = 0.8f + UnityEngine.Random.value * 0.45f;
			float backTimeRate = backPower * 0.3f + 0.7f;
			SetJump(-muki * 76f * backPower, 27f + UnityEngine.Random.value * 3f, 0.43f * backTimeRate);
			animeBack();
		}
	}

	public void MyDamageOn_EnemyDead(BigDoubleGALBETIA damage, bool floorBoss)
	{
		Vector3 position = base.transform.position;
		position.y += 40f;
		position.x += -muki * 20;
		if (spriteROn)
		{
			effectC.OnDamegeText(damage, position, 1);
		}
		if (mutekidame <= 0)
		{
			hp.mainasu(damage);
		}
		else
		{
			mutekidame--;
		}
		position = base.transform.position;
		if (hp <= 0.0)
		{
			dead = true;
			float deadPower = 0.9f + UnityEngine.Random.value * 0.25f;
			float deadTimeRate = deadPower * 0.3f + 0.7f;
			SetJump(-muki * 19f * deadPower, 20f + UnityEngine.Random.value * 3f, 0.43f * deadTimeRate);
			animeDead();
		}
		else if (floorBoss && UnityEngine.Random.value < wapuKakuritu)
		{
			onEnemyWapu();
		}
		else
		{
			float hopPower = 0.95f + UnityEngine.Random.value * 0.1f;
			float hopTimeRate = hopPower * 0.3f + 0.7f;
			SetJump(muki * 23f * hopPower, 10f, 0.25f * hopTimeRate);
		}
	}

	/// <summary>
	/// Reports the unit to myMana and deactivates it. The dead flag is left to the callers.
	/// </summary>
	private void deleteObj()
	{
		mainC.myMana.deadMy(myID, this);
		on = false;
		base.gameObject.SetActive(value: false);
	}

	private bool isOutOfScreen()
	{
		Vector3 viewportPos = gameCamera.WorldToViewportPoint(base.transform.position);
		if (viewportPos.y <= negativeMargin || viewportPos.y >= positiveMargin)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records the start position and start time. JumpUPD then derives the position from
	/// UpdateMana.TimeSUM, so the arc follows that clock rather than frame counts.
	/// </summary>
	public void SetJump(float x, float y, float time)
	{
		jumpON = true;
		jumpTempV2 = base.transform.position;
		jumpW = x;
		jumpBestH = y;
		jumpTimeM = time;
		jumpingTime = UpdateMana.TimeSUM;
	}

	private void JumpUPD()
	{
		if (!jumpON)
		{
			return;
		}
		// moveRate eases from 0 to 1, and heightRate peaks near the midpoint. Example at progress
		// 0.5: moveRate = 1 − 0.15 − 0.2 = 0.65, the mix gives 0.515, 0.515 − 0.515² ≈ 0.2498, and
		// 5h − 4h² ≈ 0.999, so the unit is close to full jump height.
		float moveRate = (UpdateMana.TimeSUM - jumpingTime) / jumpTimeM;
		float progress = moveRate;
		moveRate = 1f - moveRate;
		moveRate = 1f - moveRate * moveRate * 0.6f - moveRate * 0.4f;
		float heightRate = progress * 0.9f + moveRate * 0.1f;
		heightRate -= heightRate * heightRate;
		heightRate = heightRate * 5f - heightRate * heightRate * 4f;
		// At the end of the arc the position is pinned to the exact landing point, and control
		// returns to the ground and fall logic.
		if (progress >= 1f)
		{
			heightRate = 0f;
			moveRate = 1f;
			if (!dead)
			{
				animeLeft();
			}
			jumpON = false;
		}
		Vector3 position = base.transform.position;
		position.x = jumpTempV2.x + jumpW * moveRate;
		// The same ±132 horizontal bounds are applied by onEnemyWapu and FixedUpdate.
		if (position.x < -132f)
		{
			position.x = -132f;
		}
		else if (position.x > 132f)
		{
			position.x = 132f;
		}
		position.y = jumpTempV2.y + jumpBestH * heightRate;
		base.transform.position = position;
	}

	/// <summary>
	/// Resets the flicker cycle that Update runs while skillDoping is set, and recomputes speed
	/// with the new multiplier.
	/// </summary>
	public void skillDopingOn(float skillDopingSpeedBairitu)
	{
		this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
		skillDoping = true;
		skillDopingTime = (skillDopingMode = 0);
		setSpeed();
		spriteRenderer.color = GALBETIAColor.c07111;
	}

	public void skillDopingOff()
	{
		skillDopingSpeedBairitu = 1f;
		skillDoping = false;
		setSpeed();
		spriteRenderer.color = GALBETIAColor.c1111;
	}

	/// <summary>
	/// Starts the climb, then moves the unit straight onto the next floor, 50 units past that
	/// floor's first enemy position in the facing direction and 25 units above the floor. It clamps
	/// the position, activates that floor and advances the floor data.
	/// </summary>
	private void onEnemyWapu()
	{
		kaidanOn();
		Vector3 position = base.transform.position;
		Vector3 fromPos = position;
		position = enemyFloorMana.getEnemyFirstPos(currentFloorNum + 1);
		position.y = nextFloorY + 25f;
		position.x += muki * 50f;
		if (position.x < -132f)
		{
			position.x = -132f;
		}
		else if (position.x > 132f)
		{
			position.x = 132f;
		}
		base.transform.position = position;
		if (spriteROn)
		{
			position.x -= muki * 7f;
			effectC.OnEneWapu(fromPos, position);
		}
		enemyFloorMana.setKousokuActiveFloor(currentFloorNum + 1);
		kaidanOff_nextKaidan();
	}

	/// <summary>
	/// A game step runs only after more than interval seconds have built up. Visible and faster
	/// units step more often. Example: a visible unit at speed 400 steps every 0.025 s and moves at
	/// most 0.05 s' worth per step.
	/// </summary>
	private void Update()
	{
		if (mainC.pouse)
		{
			return;
		}
		updateTime += Time.deltaTime;
		float interval = 0.09f;
		float maxStep = 0.1f;
		if (spriteROn)
		{
			interval = 0.03f;
			maxStep = 0.07f;
			if (speed > 490f)
			{
				interval = 0.022f;
				maxStep = 0.044f;
			}
			else if (speed > 390f)
			{
				interval = 0.025f;
				maxStep = 0.05f;
			}
		}
		else if (speed < 240f)
		{
			interval = 0.122f;
			maxStep = 0.13f;
		}
		else if (speed < 340f)
		{
			interval = 0.09f;
			maxStep = 0.098f;
		}
		else if (speed > 500f)
		{
			interval = 0.06f;
			maxStep = 0.068f;
		}
		if (updateTime <= interval)
		{
			return;
		}
		// Each step re-checks units above the shared limit, so one that climbed past it is either
		// allowed through or removed.
		if (!dead && (currentFloorNum > maxEnemyDeadFloor_okFloor || currentFloorNum > zissouFloor_okFloor) && tukinukeOn())
		{
			return;
		}
		// A dead unit still in the air waits for FixedUpdate to lower it. Once on the floor it
		// sinks deadTime × 10.5 below the floor, fades and flattens. Example: at deadTime 0.3 the
		// colour is 0.5 and the y scale is about 0.586. It is removed at 0.7 s.
		if (dead)
		{
			Vector3 position = base.transform.position;
			if (position.y < currentFloorY)
			{
				position.y = currentFloorY;
			}
			if (position.y == currentFloorY)
			{
				deadTime += updateTime;
				position.y -= deadTime * 10.5f;
				base.transform.position = position;
				deadColorUpdTime += updateTime;
				if (deadColorUpdTime > 0.08f)
				{
					deadColorUpdTime = 0f;
					SpriteRenderer deadRenderer = spriteRenderer;
					Color color = deadRenderer.color;
					color.b = (color.g = (color.r = 1f - deadTime / 0.6f));
					deadRenderer.color = color;
				}
				Vector3 localScale = base.transform.localScale;
				localScale.y = 0.8f - deadTime / 1.4f;
				base.transform.localScale = localScale;
				if (deadTime >= 0.7f)
				{
					deleteObj();
				}
			}
		}
		else if (kaidan)
		{
			// Climbs at 0.6 × speed × item6KaitanSpeed on active floors and at full speed on
			// inactive ones. After passing nextFloorY it is set 2 units above that height, and the
			// floor advances.
			Vector3 stairPos = base.transform.position;
			if (!notActiveFloor)
			{
				stairPos.y += speed * updateTime * 0.6f * item6KaitanSpeed;
			}
			else
			{
				stairPos.y += speed * updateTime;
			}
			base.transform.position = stairPos;
			if (nextFloorY < stairPos.y)
			{
				stairPos.y = nextFloorY + 2f;
				base.transform.position = stairPos;
				kaidanOff_nextKaidan();
			}
		}
		else if (airTime == 0f && !jumpON)
		{
			Vector3 walkPos = base.transform.position;
			// Capping the step at maxStep stops a long gap between steps from carrying the unit
			// far past an enemy or the edge.
			float step = ((updateTime > maxStep) ? maxStep : updateTime);
			walkPos.x += muki * speed * step;
			// Past ±129 in the facing direction, the unit is put at 128 × muki and starts
			// climbing.
			if ((129f < walkPos.x && muki == 1) || (-129f > walkPos.x && muki == -1))
			{
				walkPos.x = 129 * muki - muki * 1;
				kaidanOn();
			}
			base.transform.position = walkPos;
			if (!kaidan && !dead)
			{
				// Attacks only the first live enemy in array order whose attack area covers this
				// x, and at most once per step.
				for (int i = 0; i < currentFloorEnemyA.Length; i++)
				{
					Enemy enemy = currentFloorEnemyA[i];
					if (enemy != null && !(enemy.gameObject == null) && !enemy.dead && !enemy.startAnime && enemy.GetAttackArea(base.transform.localPosition.x))
					{
						Attack(enemy);
						break;
					}
				}
			}
		}
		else if (notActiveFloor)
		{
			Vector3 airPos = base.transform.position;
			float step = ((updateTime > maxStep) ? maxStep : updateTime);
			airPos.x += muki * speed * step;
			if ((129f < airPos.x && muki == 1) || (-129f > airPos.x && muki == -1))
			{
				airPos.x = 129 * muki - muki * 1;
				kaidanOn();
			}
			base.transform.position = airPos;
		}
		if (spriteROn)
		{
			if (skillDoping)
			{
				// The red channel alternates between 0.9 and 0.7 every 0.3 s of step time while
				// the doping is active.
				skillDopingTime += updateTime;
				if (skillDopingTime > 0.3f)
				{
					skillDopingTime = 0f;
					if (skillDopingMode == 0)
					{
						Color brightColor = spriteRenderer.color;
						brightColor.r = 0.9f;
						spriteRenderer.color = brightColor;
						skillDopingMode = 1;
					}
					else
					{
						Color darkColor = spriteRenderer.color;
						darkColor.r = 0.7f;
						spriteRenderer.color = darkColor;
						skillDopingMode = 0;
					}
				}
			}
			if (jumpON)
			{
				JumpUPD();
			}
		}
		bool outOfScreen = isOutOfScreen();
		// The renderer is switched only when visibility changes. spriteROn then gates sprite
		// swaps, effects and the faster stepping rate.
		if ((spriteROn && outOfScreen) || (!spriteROn && !outOfScreen))
		{
			spriteROn = (spriteRenderer.enabled = !outOfScreen);
		}
		animeUpd(updateTime);
		// Every 5 s of step time the position is compared with the last sample. A unit that has
		// not moved at all since then is removed.
		parentTiem += updateTime;
		if (parentTiem > 5f)
		{
			if (base.transform.position != parentPos)
			{
				parentPos = base.transform.position;
			}
			else
			{
				dead = true;
				deleteObj();
			}
			parentTiem = 0f;
		}
		updateTime = 0f;
	}

	/// <summary>
	/// Runs the same limit check, then does nothing while climbing or paused. An active jump takes
	/// over the position completely. Otherwise the unit falls toward currentFloorY with airTime
	/// growing 0.076 per fixed step. The first drop is (1.15 × 0.076 × 9.81 + 0.0009) × 0.76 ≈
	/// 0.652.
	/// </summary>
	private void FixedUpdate()
	{
		if ((currentFloorNum > maxEnemyDeadFloor_okFloor || currentFloorNum > zissouFloor_okFloor) && tukinukeOn())
		{
			return;
		}
		if (kaidan || mainC.pouse)
		{
			return;
		}
		if (jumpON)
		{
			JumpUPD();
			return;
		}
		Vector3 position = base.transform.position;
		if (currentFloorY < position.y)
		{
			float fallRate = 0.76f;
			airTime += 0.1f * fallRate;
			position.y -= (1.15f * airTime * 9.81f + 0.0009f) * fallRate;
			if (currentFloorY > position.y)
			{
				if (!dead)
				{
					animeLeft();
				}
				position.y = currentFloorY;
				vecDY = (airTime = 0f);
			}
			base.transform.position = position;
		}
		else
		{
			airTime = 0f;
		}
		if (vecDY == 0f)
		{
			return;
		}
		// vecDY moves the unit by vecDY × 0.03311 each fixed step and decays toward zero, snapping
		// to zero when it crosses. Example: at 80 it moves about 2.65, and the next step's vecDY
		// is 77.511.
		position.y += vecDY * 0.043f * 0.77f;
		if (position.x < -132f)
		{
			position.x = -132f;
		}
		else if (position.x > 132f)
		{
			position.x = 132f;
		}
		base.transform.position = position;
		if (vecDY > 0f)
		{
			vecDY *= 0.969f;
			vecDY -= 0.009f;
			if (vecDY <= 0f)
			{
				vecDY = 0f;
			}
		}
		else if (vecDY < 0f)
		{
			vecDY *= 0.969f;
			vecDY += 0.009f;
			if (vecDY >= 0f)
			{
				vecDY = 0f;
			}
		}
	}

	private void Attack(Enemy currentEnemeyC)
	{
		// Ignores an enemy with no hp left or one on another floor.
		if (currentEnemeyC.hp <= 0.0 || currentEnemeyC.currentFloorNum != currentFloorNum)
		{
			return;
		}
		BigDoubleGALBETIA enemyAtk = currentEnemeyC.atk;
		// The enemy's atk minus this unit's hp. The code only passes on whether this difference is
		// at or below zero, as DamageOn's third argument.
		BigDoubleGALBETIA atkDiff = enemyAtk - hp;
		int enemyNum = currentEnemeyC.enemyNum;
		// For id -3 hitting the enemy with enemyNum 0, with probability allAttackKakuritu, every
		// other live enemy from index 1 onward is also hit. Any true result here raises the limit,
		// whether or not that enemy is a floor boss.
		if (myID == -3 && enemyNum == 0 && allAttackKakuritu > UnityEngine.Random.value)
		{
			Enemy[] floorEnemies = enemyFloorMana.enemyObjC[currentFloorNum];
			for (int i = 1; i < floorEnemies.Length; i++)
			{
				Enemy enemy = floorEnemies[i];
				if (!(enemy == null) && !(enemy.gameObject == null) && !(enemy.hp <= 0.0))
				{
					if (enemy.DamageOn(atk, muki, atkDiff <= 0.0) && maxEnemyDeadFloor_okFloor < currentFloorNum + 1)
					{
						maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
					}
				}
			}
			if (!currentEnemeyC.DamageOn(atk, muki, atkDiff <= 0.0))
			{
				MyDamageOn(enemyAtk);
			}
			else
			{
				if (maxEnemyDeadFloor_okFloor < currentFloorNum + 1)
				{
					maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
				}
				MyDamageOn_EnemyDead(enemyAtk, currentEnemeyC.floorBoss);
			}
			if (spriteROn)
			{
				effectC.OnAllAttack(base.transform.position, muki, floorEnemies.Length);
			}
			return;
		}
		// A false result from DamageOn makes this unit take the enemy's atk. A true result raises
		// the limit only for a floor boss and takes the MyDamageOn_EnemyDead path.
		if (!currentEnemeyC.DamageOn(atk, muki, atkDiff <= 0.0))
		{
			MyDamageOn(enemyAtk);
			return;
		}
		if (currentEnemeyC.floorBoss && maxEnemyDeadFloor_okFloor < currentFloorNum + 1)
		{
			maxEnemyDeadFloor_okFloor = currentFloorNum + 1;
		}
		MyDamageOn_EnemyDead(enemyAtk, currentEnemeyC.floorBoss);
	}
}
