/*
 * Shows a logo above the highest playable floor once the player's best floor nears it, and opens
 * an info popup when the logo is clicked. OnMyTopFloor places the logo and fades it in. Update
 * hides it again if the best floor drops back, and handles press and release over it. IsHIT
 * supplies the hit test for both.
 */
using UnityEngine;
using DG.Tweening;

public class TopFloorLogo : MonoBehaviour
{

	public GameCamera gameCamera;
	public EnemyFloorManager enemyFloorMana;

	private GameObject topFloorObj;

	public SpriteRenderer sr;

	public Sprite engSP;

	private bool isPressHIT;

	private bool isOnMyTopFloor;

	public void OnMyTopFloor ()
	{
		// Fires once, when the best floor reaches one below My.zissouFloor_okFloor; for example, a
		// value of 200 triggers at 199.
		if (isOnMyTopFloor == false && DataVFennozo81Wrapper.bestFloor >= My.zissouFloor_okFloor-1) {
			isOnMyTopFloor = true;

			if (L.getContry () != L.日本語) {
				sr.sprite = engSP;
			}

			// Floor objects up to index okFloor + 3 must exist, because the logo is placed 20
			// units below that floor.
			if(enemyFloorMana.floorA.Length<=My.zissouFloor_okFloor + 3){

				return;
			}

			topFloorObj = enemyFloorMana.floorA [My.zissouFloor_okFloor];
			GameObject fobj4 = enemyFloorMana.floorA [My.zissouFloor_okFloor + 3];
			
			transform.setPosY (fobj4.transform.position.y - 20);
			gameObject.SetActive (true);

			sr.color = new Color (1, 1, 1, 0f);
			sr.DOFade (0.85f, 1.5f);

		}
	}

	void Update ()
	{
		// topFloorObj stays null until the logo has been placed, so nothing runs before then.
		if (topFloorObj == null) {
			return;
		}

		if (DataVFennozo81Wrapper.bestFloor < My.zissouFloor_okFloor-1) {
			isOnMyTopFloor = false;
			gameObject.SetActive (false);
			return;
		}

		bool down = Input.GetMouseButtonDown (0);
		bool up = Input.GetMouseButtonUp (0);

		if (down && IsHIT ()) {
			isPressHIT = true;
			sr.color = new Color (0.5f, 0.5f, 0.5f, 0.85f);
		}

		if (up && isPressHIT) {
			isPressHIT = false;
			sr.color = new Color (1, 1, 1, 0.85f);

			// The popup opens only when the release is also over the logo, as with a normal click.
			if (IsHIT ()) {
				
				string title = L.gTMP ("最上階") + "!";
				
				string tyuuiStr = string.Empty;
				
				
				tyuuiStr += "<size=120%>" + L.gTMP ("TopFloorMessage1") + "</size><size=35%>\n\n</size>";
				
				tyuuiStr += "<size=95%>" + L.gTMP ("TopFloorMessage2").Replace ("[0]", "Ver " + MainParameMana.currentVar) + "</size>\n";
				
				tyuuiStr += L.gTMP ("TopFloorMessage3").Replace ("[0]", L.gTMP ("勇者の塔")) + "\n";


				tyuuiStr += L.gTMP ("TopFloorMessage4") + "<size=85%>\n\n\n";
				
				tyuuiStr += L.gTMP ("TopFloorMessage5") + "\n";
				
				tyuuiStr += L.gTMP ("TopFloorMessage6") + "<size=80%>\n\n";
				
				tyuuiStr += L.gTMP ("TopFloorMessage7") + "\n";

				tyuuiStr += L.gTMP("TopFloorMessage8");
				
				  
				CommonPopWindow win=OverloadWindowMana.inst.ComMesageButton1 (title,
			                                                     tyuuiStr,
			                                                     L.gTMP ("閉じる"), null);
				win.SetTextSize(22);
				win.SetWH(580,560);

			} else {
			}
			
			
		}
	}
	
	public bool IsHIT ()
	{
		Vector3 pos = Input.mousePosition;
		if (MainTuchCheck.inst.IsGameTouch() == true && MainTuchCheck.inst.IsSkillButtonTouch () == false) {
			pos.z = 10;
			pos = gameCamera.gameCamera.ScreenToWorldPoint (pos);
			
			float distance = Vector3.Distance (pos, transform.position);
			// Hits only count for game touches that are not on a skill button and fall within 125
			// world units of the logo's position.
			if (distance < 125) {
				return true;
			}
		}
		return false;
	}
}
