using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds the soldier sprite frames, split from one flat inspector array into 11 frames per soldier.
/// </summary>
public class HeroGraMane : MonoBehaviour
{
	public ParameMane parameManeC;
	public Sprite[] soldierInspectorDirect;
	[HideInInspector]
	private Sprite[][] soldier;
	public Sprite[] hero;
	public Sprite[] hero2;
	public Sprite[] hero3;


	public HeroGraMane()
	{
	}


	private void Start()
	{
		int count = parameManeC.dataMy.param.Count;
		this.soldier = new Sprite[count][];
		for (int i = 0; i < DataVFennozo7.inst.lvMy.Length; i++)
		{
			Sprite[] array = new Sprite[11];
			this.soldier[i] = array;
			// Soldier i takes flat slots i*11 to i*11+10, so soldier 2, frame 3 reads
			// soldierInspectorDirect[25].
			for (int j = 0; j < 11; j++)
			{
				array[j] = this.soldierInspectorDirect[i * 11 + j];
			}
		}
	}


	public Sprite[] getSoldier(int myid)
	{
		return this.soldier[myid];
	}


	public Sprite getSoldier(int myid, int num)
	{
		return this.soldier[myid][num];
	}
}
