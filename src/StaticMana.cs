/*
 * Exposes three manager references through the static inst, which stays null until InitInst is
 * called.
 */
using UnityEngine;


public class StaticMana : MonoBehaviour
{
    [Memo("ここにあるStaticはAwakeやStartを実行しているか保証しない")]
    static public StaticMana inst;
    public MainParameMana mainParaMana;
    public Save2Mana save2Mana;
    public KakeraParameMane kakeraParameMane;
    public void InitInst(){
		inst = this;
	}
}
