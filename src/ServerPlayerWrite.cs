/*
 * Reports a player's accumulated statistics to a ranking server and records a saved flag once the
 * server accepts them. The first firstCheck call in a session loads that flag and, depending on
 * the first-installed version and the best floor, schedules sendPlayer after a delay. sendPlayer
 * fills the shared WWWMana form dictionary with play time, run and reset counts, crystal figures,
 * enemy counts and item summaries, then posts it with receive as the callback.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class ServerPlayerWrite : MonoBehaviour
{
    public static ServerPlayerWrite inst;
	public Tween dlayTween;
	/// <summary>
	/// -1 means firstCheck has not run this session; the loaded value replaces it, and receive
	/// stores 1 only when that value is 0.
	/// </summary>
	int oneSend = -1;

	void Awake() {
		inst = this;
	}

	public void firstCheck() {
		if(DebugMana.inst.isDebugDisabledNet) {
			return;
		}

		if(oneSend == -1) {
			oneSend = 0;
			oneSend = ES2VarFennozo.LoadIntTag(0,98,"AWSServerPlayerWrite");
			
			
			
			int bfa = DataVFennozo81Wrapper.bestFloorOrBestFloorSum;
			if(VerasionMana.inst.firstVarInt < 159 || bfa > 90) {
				// The null check keeps a repeated call from scheduling a second delayed send.
				if(dlayTween == null) {
					// The true argument makes the three-second delay ignore Time.timeScale.
					dlayTween = DG.Tweening.DOVirtual.DelayedCall(3f, sendPlayer,true);	
				}
			}
			
			
			
		}
	}

    public void sendPlayer()
    {
		if(DebugMana.inst.isDebugDisabledNet) {
			return;
		}

        double id = GetMIDMana.inst.GetMID(true);
        // A negative ID sends nothing and leaves any pending tween alive.
        if (id < 0)
            return;
        
		// Killing the tween stops a delayed duplicate when sendPlayer is called directly before
		// the delay ends.
		if(dlayTween != null) {
			dlayTween.Kill ();
		}
		

        int platform = (Application.platform == RuntimePlatform.IPhonePlayer) ? 2 : 1;
        int bestFloor = DataVFennozo81Wrapper.bestFloorOrBestFloorSum;
        
        
        // tempDict is shared on WWWMana, so it is cleared and refilled right before this POST.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
        WWWMana.inst.tempDict.Add("s_mid", "" + id);
        WWWMana.inst.tempDict.Add("s_name", "none");
        WWWMana.inst.tempDict.Add("s_os", "" + platform );
        WWWMana.inst.tempDict.Add("s_lan", "" + L.getContry());
        WWWMana.inst.tempDict.Add("s_var", "" + 180);
        WWWMana.inst.tempDict.Add("s_fvar", "" + VerasionMana.inst.firstVarInt);


        // Two play-time slots are added and floored, e.g. 100.4 + 20.9 gives "121".
        WWWMana.inst.tempDict.Add("s_PlayTime", "" + System.Math.Floor(pto15(4) + pto15(5)));
        WWWMana.inst.tempDict.Add("s_RunTimes", "" + pto15(6));
        WWWMana.inst.tempDict.Add("s_ResetTimes", "" + pto15(7));
        WWWMana.inst.tempDict.Add("s_BestFloor", "" + bestFloor);
        WWWMana.inst.tempDict.Add("s_UseCrystal", "" + gei(4));
        WWWMana.inst.tempDict.Add("s_FreeCrystal", "" + gei(5));
        WWWMana.inst.tempDict.Add("s_LeftCrystal", "" + DataVFennozo81Wrapper.crystalBfo25);
        WWWMana.inst.tempDict.Add("s_BuyCrystal", "" + StaticMana.inst.mainParaMana.getCrystalBuyTimes());
        WWWMana.inst.tempDict.Add("s_EnemyDead", "" + gei(16));
        WWWMana.inst.tempDict.Add("s_EnamyMake", "" + gei(18));
        WWWMana.inst.tempDict.Add("s_ItemTypeSum", "" + times(DataVFennozo73.inst.itemID));
        WWWMana.inst.tempDict.Add("s_ItemLVSum", "" + sum(DataVFennozo73.inst.itemLV, 0));
        WWWMana.inst.tempDict.Add("s_Item", "" + strArrayCh2(DataVFennozo73.inst.itemLV) );

		WWWMana.inst.POST(receive, TTKURL.url + TTKURL.url_PlayerWriteMID, WWWMana.inst.tempDict);		

    }

	public void receive(Dictionary<string, string> dict) {
		if(dict != null) {
			double id = GetMIDMana.inst.GetMID(true);
			
			if(dict.ContainsKey("ok")) {
				if(oneSend == 0) {
					oneSend = 1;
					ES2VarFennozo.SaveTag(oneSend,98,"AWSServerPlayerWrite");
				}
			}
		}
	}

	private double pto15(int setnum){
		return DataVFennozo81.inst.pto15 [setnum];
	}
	private double gei(int setnum){
		return DataVFennozo81.inst.gei [setnum];
	}
	
	/// <summary>
	/// Counts entries of at least 1, e.g. {0,2,1,-1} gives 2.
	/// </summary>
	int times(int[] t){
		int count = 0;
		for (int i = 0; i < t.Length; i++)
			if (t [i] >= 1)
				count++;
		return count;
	}
	
	/// <summary>
	/// Adds entries from index p, skipping -1, e.g. {0,2,1,-1} gives 3.
	/// </summary>
	int sum(int[] t,int p=0){
		int total = 0;
		for (int i = p; i < t.Length; i++)
			if(t[i]!=-1)
				total += t [i];
		return total;
	}
	
	/// <summary>
	/// Builds a bracketed comma list without trailing zeros, e.g. {3,0,5,0,0} gives "[3,0,5]" and
	/// an all-zero array gives "[]".
	/// </summary>
	private string strArrayCh2(int[] t){
		
		if(t == null){
			return "nullエラー";
		}
		
		string str = "[";
		
		int untilNum = 0;
		for (int u = t.Length - 1; u >= 0; u--) {
			if (t [u] != 0) {
				untilNum = u + 1;
				break;
			}
		}
		
		for (int i = 0; i < untilNum; i++) {
			str += t [i];
			if (untilNum > i + 1)
				str += ",";
		}
		
		str += "]";
		return str;
	}

}
