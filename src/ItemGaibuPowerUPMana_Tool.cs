/*
 * Picks an item ID at random, weighted per item, and rolls a random level increase for a given
 * item ID. The constructor fills a fixed table of entries and sums their weights once.
 * GetSelectItemID draws a float below that sum and walks the running total of weights.
 * GetRandPlusLV finds the first entry with the ID, rolls its pattern, scales the roll by a
 * multiplier and truncates it to int. Both draw from UnityEngine.Random.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemGaibuPowerUPMana_Tool {

	/// <summary>
	/// Total of every entry's kakuritu_s, computed once at the end of the constructor; the shown
	/// code never changes the table afterwards, so the sum stays in step with it.
	/// </summary>
	private float kakurituSum;
	//レベルのアップランク
	private List<ItemUpData> itemUpDataList=new List<ItemUpData> ();

	public ItemGaibuPowerUPMana_Tool(){

		//アイテムごとにレベルアップの可能性を決める。
		itemUpDataList.Add(new ItemUpData(0,PlusPat.p2高));

		// The third argument is bairitu: p4通常 rolls 1 to 4, so this item's increase is 3, 6, 9 or
		// 12.
		itemUpDataList.Add(new ItemUpData(1,PlusPat.p4通常,3.0f));
		itemUpDataList.Add(new ItemUpData(2,PlusPat.p4通常,3.0f));
		// The fourth argument is the draw weight; 0.8 makes this item less likely to be picked
		// than an entry with the default weight of 1.
		itemUpDataList.Add(new ItemUpData(3,PlusPat.p2低,1,0.8f));
		itemUpDataList.Add(new ItemUpData(4,PlusPat.p2通常,1,0.8f));
		itemUpDataList.Add(new ItemUpData(5,PlusPat.p4通常,1.5f,0.8f));
		itemUpDataList.Add(new ItemUpData(6,PlusPat.p2低低,1,0.8f));
		itemUpDataList.Add(new ItemUpData(7,PlusPat.p3高,2));

		itemUpDataList.Add(new ItemUpData(20,PlusPat.p3低));
		itemUpDataList.Add(new ItemUpData(26,PlusPat.p1,1,0.8f));
		itemUpDataList.Add(new ItemUpData(27,PlusPat.p3低));
		itemUpDataList.Add(new ItemUpData(28,PlusPat.p3低));//海 白泉
		itemUpDataList.Add(new ItemUpData(29,PlusPat.p4低,3));
		itemUpDataList.Add(new ItemUpData(30,PlusPat.p4低,3));
		itemUpDataList.Add(new ItemUpData(31,PlusPat.p4低,3));
		itemUpDataList.Add(new ItemUpData(32,PlusPat.p4低,3));


		itemUpDataList.Add(new ItemUpData(33,PlusPat.p2高));
		itemUpDataList.Add(new ItemUpData(34,PlusPat.p1,1,0.8f));
		itemUpDataList.Add(new ItemUpData(35,PlusPat.p1,1,0.8f));
		itemUpDataList.Add(new ItemUpData(37,PlusPat.p1,1,0.8f));
		itemUpDataList.Add(new ItemUpData(38,PlusPat.p1,1,0.8f));


		itemUpDataList.Add(new ItemUpData(40,PlusPat.p3低));
		itemUpDataList.Add(new ItemUpData(41,PlusPat.p1));
		itemUpDataList.Add(new ItemUpData(42,PlusPat.p3低,3));
		itemUpDataList.Add(new ItemUpData(43,PlusPat.p3低,3));
		itemUpDataList.Add(new ItemUpData(45,PlusPat.p4低低));
		itemUpDataList.Add(new ItemUpData(48,PlusPat.p1));
		itemUpDataList.Add(new ItemUpData(49,PlusPat.p1));
		itemUpDataList.Add(new ItemUpData(50,PlusPat.p1,1,0.8f));
		itemUpDataList.Add(new ItemUpData(51,PlusPat.p1));
		itemUpDataList.Add(new ItemUpData(52,PlusPat.p3通常,2));
		itemUpDataList.Add(new ItemUpData(53,PlusPat.p3通常,2));


		
		//足し算
		kakurituSum=0;
		for (int i = 0; i < itemUpDataList.Count; i++) {
			kakurituSum+=itemUpDataList[i].kakuritu_s;
		}
	}

	public int GetSelectItemID(){
		//足し算で出来た数値を元にランダムで数値を決める
		float kakuritu=Random.Range(0, kakurituSum);
		float addNum=0;

		//上記の乱数が出た時のために、足し算で出来た数値にしたがって確率が分かれている
		//たとえば
		//item1 0～1
		//item2 2~2
		//だと0～1でitem1,2でitem2が選ばれる感じです
		for (int i = 0; i < itemUpDataList.Count; i++) {
			addNum+=itemUpDataList [i].kakuritu_s;
			// Example with weights 1, 1 and 0.8: the running totals are 1, 2 and 2.8, so a draw of
			// 1.5 picks the second entry. Because the test is strict, a draw exactly equal to a
			// running total goes to the next entry.
			if(kakuritu<addNum){
				return itemUpDataList [i].itemID;
			}
		}
		return -1;
	}

	public int GetRandPlusLV(int itemID){
		for(int i=0;i<itemUpDataList.Count;i++){
			// Only the first entry with the ID is used, and an ID not in the table gives 0.
			if (itemUpDataList [i].itemID == itemID) {
				return itemUpDataList [i].GetPlusLV ();
			}
		}
		return 0;
	}


	private class ItemUpData{

		//アイテムID
		public int itemID;

		//＋１＋２、＋１＋２＋３という風にアップに幅がある。
		private PlusPat p;
		//抽選でこのアイテムが選ばれる重み
		public float kakuritu_s;

		//レアリティアップしやすさ
		//アイテムランクでレア泉が増えすぎないように制限かける。等
		public float bairitu;//1で普通

		public ItemUpData(int itemID,PlusPat p,float bairitu=1,float kakuritu_s=1f){
			this.itemID = itemID;
			this.p = p;
			this.bairitu = bairitu;
			this.kakuritu_s = kakuritu_s;
		}

		public int GetPlusLV(){
			// Example: Plus returns 3 and bairitu is 1.5, so 4.5 is truncated to 4.
			return (int)(Plus (p)*bairitu);
		}

		//どれくらいレアアップが起きるか。
		int Plus(PlusPat p){
			// Stays 1 whenever the roll falls outside every threshold of the pattern.
			int plusLV=1;
			if (p == PlusPat.p1) {
				plusLV = 1;
			} else {
				// A single roll is shared by all the checks below, and only the block matching p
				// can change plusLV.
				float value = Random.value;
				if (p == PlusPat.p2通常) {
					if (value < 0.5f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p2低) {
					if (value < 0.25f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p2低低) {
					if (value < 0.25 * 0.5f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p2高) {
					if (value < 0.75f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p3通常) {
					// Bands: below 0.333 gives 3, from 0.333 to below 0.666 gives 2, and the rest
					// gives 1.
					if (value < 0.333f) {
						plusLV = 3;
					} else if (value < 0.666f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p3低) {
					if (value < 0.166f) {
						plusLV = 3;
					} else if (value < 0.333f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p3低低) {
					if (value < 0.1f) {
						plusLV = 3;
					} else if (value < 0.2f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p3高) {
					if (value < 0.4f) {
						plusLV = 3;
					} else if (value < 0.8f) {
						plusLV = 2;
					}
				}


				if (p == PlusPat.p4通常) {
					if (value < 0.25f) {
						plusLV = 4;
					} else if (value < 0.5f) {
						plusLV = 3;
					} else if (value < 0.75f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p4低) {
					if (value < 0.125f) {
						plusLV = 4;
					} else if (value < 0.25f) {
						plusLV = 3;
					} else if (value < 0.375f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p4低低) {
					// The bands differ in width: 0.08 gives 4, the next 0.08 gives 3, the next
					// 0.16 gives 2, and the remaining 0.68 leaves 1.
					if (value < 0.08f) {
						plusLV = 4;
					} else if (value < 0.16f) {
						plusLV = 3;
					} else if (value < 0.32f) {
						plusLV = 2;
					}
				}

				if (p == PlusPat.p4高) {
					if (value < 0.3f) {
						plusLV = 4;
					} else if (value < 0.58f) {
						plusLV = 3;
					} else if (value < 0.86f) {
						plusLV = 2;
					}
				}
			}


			return plusLV;
		}
	}


	//アイテムで発生するランク
	private enum PlusPat{
		p1,
		p2通常,p2低,p2低低,p2高,
		p3通常,p3低,p3低低,p3高,
		p4通常,p4低,p4低低,p4高
	}
}
