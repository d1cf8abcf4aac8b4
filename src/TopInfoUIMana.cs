/*
 * Top bar UI that holds localized labels, a vertical offset setter and a helper that turns a UI
 * marker into a world y value for a camera. Awake publishes the instance, and Start caches the
 * main UI transform that GetTopJumpLine needs.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class TopInfoUIMana : MonoBehaviour
{
	

	public RectTransform rTF;
	public TopInfoUITextMana topInfoUITextMana;
	
	public TextMeshProUGUI bestFloorSetumei_TMPText;
	public TextMeshProUGUI huinSetumei_TMP;
	public TextMeshProUGUI heroTimesSetumei_TMP;
	public TextMeshProUGUI soldierTimesSetumei_TMP;

	public MainGameUI mainUIC;
	private RectTransform mainUIRT;

	public static TopInfoUIMana inst;

	public RectTransform topJumpDoubleClickLineRTF;
	
	void Start ()
	{
		
		bestFloorSetumei_TMPText.text = L.gTMP ("最上階");
		huinSetumei_TMP.text = L.gTMP ("封印");
		heroTimesSetumei_TMP.text = L.gTMP ("勇者の数");
		soldierTimesSetumei_TMP.text = L.gTMP ("兵士の数");
		
		mainUIRT = mainUIC.transform as RectTransform;

	}

	



	/// <summary>
	/// ゲームシーンのメインカメラの場所に適用させるためのもの:そのカメラでこのオブジェクトを見て、同じ場所に見えるようにする
	/// </summary>
	/// <param name="tMBUIRTposZureY">T M BUIR TPOS zure y.</param>
	public void ChangePosY (float tMBUIRTposZureY)
	{
		Vector3 v = rTF.localPosition;
		// The offset is negated, so a shift of 30 moves the bar to a local y of -30.
		v.y = -tMBUIRTposZureY;
		rTF.localPosition = v;
	}

	void Awake(){
		inst=this;

	}

	public float GetTopJumpLine(Camera ca){

		RectTransform uiobj1RT=topJumpDoubleClickLineRTF;
		 
		Vector2 screenPos=RectTransformUtility.WorldToScreenPoint(ca,uiobj1RT.position);

		Vector3 mousePos=Vector3.zero;
		mousePos=ca.ScreenToWorldPoint(screenPos);

		float mainUIposy=mainUIRT.position.y;

		// Scales the gap from the main UI y by 420 over that y. For example, a marker at 500 with
		// the UI at 400 gives 100 × 1.05 = 105, which is then added to the camera y.
		float r=420/mainUIposy;
		float result=mousePos.y;
		result-=mainUIposy;
		result*=r;
		result+=ca.transform.position.y;
		
		return result;

	}

}
