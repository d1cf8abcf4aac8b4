/*
 * Turns Excel_My2 rows into per-soldier skill number lists and reads saved skill levels from a
 * string, then answers queries about both. dataLoad_dataRefactoring must run before the getters,
 * since it fills both collections, and it uses GetSkillNum to turn skill names into numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldierSkillMana : MonoBehaviour
{
	public Excel_My2 excelMy2;
	private MY2Data[] soldierData2A;//兵士モドキデータ
	Dictionary<int, List<int>> soldierSkillLVList;

	/// <summary>
	/// Skill numbers are the index plus one, so "ATK" is 1 and "範囲ATK" is 11.
	/// </summary>
	string[] skillNameA = new string[]{"ATK","HP","クリティカル","突撃","ノックバック","ノックバック2","回復","回復2","コイン","範囲HP","範囲ATK"};

	bool dataLoad_dataRefactoringOK;


	Excel_My2.Param GetMy2Data(int soldierID)
	{
		// A soldier's row sits one place after its ID.
		return excelMy2.param[soldierID+1];
	}


	public void dataLoad_dataRefactoring()
	{
		soldierSkillLVList = GALBETIAArray.DictIntLInt_FromStr(DataVFennozo7.inst.solSkillLVStr);

		//兵士モドキデータ
		soldierData2A = new MY2Data[excelMy2.param.Count-1+1];
		for(int i=0; i<soldierData2A.Length; i++)
		{
			Excel_My2.Param t = excelMy2.param[i];
			int soldierID = t.ID;
			// Rows with a negative ID are skipped, and the rest are stored at index ID rather than
			// at the row index.
			if(soldierID<0)
				continue;

			MY2Data d = new MY2Data();
			soldierData2A[soldierID] = d;
			d.type = t.Type;
			// Skills 1 and 2 are always added, even when empty (-1) or unknown (-2).
			d.skillList.Add(GetSkillNum(t.Skill1));
			d.skillList.Add(GetSkillNum(t.Skill2));

			int skill;
			// Skills 3 to 7 are added in order until the first empty or unknown one; nothing after
			// that gap is read.
			if( (skill = GetSkillNum(t.Skill3)) >= 1)
			{//3
			d.skillList.Add(skill);
			if( (skill = GetSkillNum(t.Skill4)) >= 1)
			{//4
			d.skillList.Add(skill);
			if( (skill = GetSkillNum(t.Skill5)) >= 1)
			{//5
			d.skillList.Add(skill);
			if( (skill = GetSkillNum(t.Skill6)) >= 1)
			{//6
			d.skillList.Add(skill);
			if( (skill = GetSkillNum(t.Skill7)) >= 1)
			{//7
			d.skillList.Add(skill);
			}//7
			}//6
			}//5
			}//4
			}//3
		}
	}

	public int GetSkillMaxTimes(int soldierID)
	{
		// The count includes the first two entries whatever their values.
		return soldierData2A[soldierID].skillList.Count;
	}

	public int GetSkillNum(string skillName)
	{
		// Empty returns -1, while a name not in skillNameA logs an error and returns -2.
		if(skillName == string.Empty)
			return -1;
		for(int i=0; i<skillNameA.Length; i++)
		{
			if(skillNameA[i]==skillName)
				return i+1;
		}

		Debug.LogError("不明なスキルが設定");
		return -2;
	}
	public List<int> GetList(int soldierID)
	{
		if(soldierSkillLVList.ContainsKey(soldierID))
		{
			return soldierSkillLVList[soldierID];
		}
		return null;
	}
	public int GetLV(int soldierID, int skillID)
	{
		// Returns 0 when the soldier has no saved list or skillID is past its end.
		if(soldierSkillLVList.ContainsKey(soldierID))
		{
			List<int> lA = soldierSkillLVList[soldierID];
			if(lA != null && skillID < lA.Count)
			{
				return lA[skillID];
			}
		}
		return 0;
	}
}

public class MY2Data
{
	public List<int> skillList = new List<int>();
	public int type;
}
