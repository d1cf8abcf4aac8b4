/*
 * Drives the game from one Update. Each frame it adds the frame time to TimeSUM, calls each
 * manager's UPD in a fixed order, then runs and clears the queued actions.
 */
using UnityEngine;

public class UpdateMana : MonoBehaviour
{

	public MainGame _MainGame;
	public FloorMana _FloorMana;
	public ZikkouSkillManager _ZikkouSkillManager;
	public EnemyFloorManager _EnemyFloorManager;
	public MyManager _MyManager;
	public AndroidEscapeFunc _AndroidEscapeFunc;
	
	public static float TimeSUM;

	public static UpdateMana inst = null;

	void Awake ()
	{
		inst = this;
	}

	/// <summary>
	/// This is a HashSet, so one delegate added twice before a frame runs only once.
	/// </summary>
	private System.Collections.Generic.HashSet<UnityEngine.Events.UnityAction> mainThreadFuncList=new System.Collections.Generic.HashSet<UnityEngine.Events.UnityAction>();
	
	void Update ()
	{
		

		TimeSUM += Time.deltaTime;
		
		_MainGame.UPD ();
		_FloorMana.UPD ();
		_ZikkouSkillManager.UPD ();
		_EnemyFloorManager.UPD ();
		_MyManager.UPD ();
		_AndroidEscapeFunc.UPD ();

		if (mainThreadFuncList.Count >= 1) {
			foreach (UnityEngine.Events.UnityAction action in mainThreadFuncList) {
				action.Invoke ();
			}
			mainThreadFuncList.Clear ();
		}
		
	}
	
	public static void AddMainThreadRunFunction (UnityEngine.Events.UnityAction func)
	{
		// Calls made before Awake sets inst are dropped.
		if (inst != null) {
			inst.mainThreadFuncList.Add (func);
		}
	}
	
}
