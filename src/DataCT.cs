/*
 * Plain data holders: dataMyPrame keeps one unit's changeable state and refers to a SoldierParam2
 * that carries a name and numeric tuning values.
 */
using UnityEngine;

public class dataMyPrame
{
    public bool mainData;
	public int id;
    public SoldierParam2 soldierParam2;
    public int lv;
    public float speed;
    public float addTime;
    public bool coinDataOnly;
    /// <summary>
    /// Readonly fixes only these references; each value begins at zero in its own
    /// BigDoubleGALBETIA.
    /// </summary>
    public readonly BigDoubleGALBETIA hp = new BigDoubleGALBETIA(0d);
    public readonly BigDoubleGALBETIA atk = new BigDoubleGALBETIA(0d);
    public readonly BigDoubleGALBETIA coinNextCost = new BigDoubleGALBETIA(0d);
    /// <summary>
    /// Takes id, mainData and the parameter reference from the caller; lv starts at -1 rather than
    /// the default 0, and the remaining fields keep their defaults.
    /// </summary>
    public dataMyPrame(int id, bool mainData, SoldierParam2 soldierParam2)
    {
        this.mainData = mainData;
        this.soldierParam2 = soldierParam2;
        this.lv = -1;
		this.id = id;
    }

}

public class SoldierParam2
{
    public string name;
    public double[] kHP1;
    public float kHP2;
    public float kHP3;
    public double[] kATK1;
    public float kATK2;
    public float kATK3;
    public float kATK4;
    public float skill1;
    public float skill2;
    public float skill3;
    public float skill4;
    public float skill5;
    public float skill6;
    public float skill7;
    public float skill8;
    public float skill9;
    public float skill10_1;
    public float skill10_2;
    public float skill11_1;
    public float skill11_2;

}
