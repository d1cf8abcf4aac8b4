/// <summary>
/// Plain record of shop entry fields; i1 starts at zero and its reference cannot be reassigned.
/// </summary>
public class ShopParame
{
    public int contentID;
    public int daiyaCost;
    public string strCost;
    public string name;
    public string setumei;
    public readonly BigDoubleGALBETIA i1 = new BigDoubleGALBETIA(0d);
}
