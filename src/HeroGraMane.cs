/*
 * Splits the flat inspector sprite list into groups of 11 frames, one group per entry of
 * DataVFennozo7.inst.lvMy, with frame j of group i read from index i * 11 + j; getSoldier returns
 * a whole group or one frame.
 */
using UnityEngine;
using UnityEngine.UI;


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
		this.soldier = new Sprite[parameManeC.dataMy.param.Count][];
		for (int i = 0; i < DataVFennozo7.inst.lvMy.Length; i++)
		{
			Sprite[] frames = new Sprite[11];
			this.soldier[i] = frames;
			for (int j = 0; j < 11; j++)
			{
				frames[j] = this.soldierInspectorDirect[i * 11 + j];
			}
		}
	}


	public Sprite[] getSoldier(int myid)
	{
		return this.soldier[myid];
	}


	public Sprite getSoldier(int myid, int frame)
	{
		return this.soldier[myid][frame];
	}
}
