using Xunit;

// The item effect formulas (ItemParame.GetParaP1/GetParaP2) that every item's strength rests on.
public class ItemParameTests
{
	static ItemParame Item(int id, float i1, float i2 = 0, int max = 0, float limitLine = 0, float limitI1 = 0)
	{
		var data = new ItemData_DO { plusPara = i1, plusPara2 = i2, max = max, plusLimitLine = limitLine, plusLimitPara = limitI1, parameMaeStr = "", prameAfterStr = "" };
		return new ItemParame(id, 0, data);
	}

	[Fact]
	public void PlainItemsGrowAsASeriesOrPastTheirLimitLine()
	{
		Assert.Equal(14f, Item(10, 2, 1).GetParaP1(4, false));
		Assert.Equal(25f, Item(10, 2, limitLine: 10, limitI1: 1).GetParaP1(15, false));
		// The level is held at the item's maximum.
		Assert.Equal(Item(10, 2, max: 5).GetParaP1(5, false), Item(10, 2, max: 5).GetParaP1(10, false));
	}

	[Fact]
	public void AttackItemsUseTheirTableThenDampedStepsInMultiplesOfFive()
	{
		Assert.Equal(30f, Item(1, 1000).GetParaP1(1, false));
		Assert.Equal(1130f, Item(2, 1000).GetParaP1(18, false));
		// 30000 is over 25000: 30000 * 0.88 + 3000.
		Assert.Equal(29400f, Item(1, 1000).GetParaP1(30, false));
		// 100000 passes two steps: 100000 * 0.88 + 3000 = 91000, then * 0.82 + 9000 = 83620.
		Assert.Equal(83620f, Item(1, 1000).GetParaP1(100, false));
		// Items 29 to 32 use their own steps: 100000 * 0.88 + 3000 = 91000, * 0.825 + 8250 = 83325.
		Assert.Equal(83325f, Item(30, 1000).GetParaP1(100, false));
		Assert.Equal(0f, Item(29, 1001).GetParaP1(7, false) % 5);
	}

	[Fact]
	public void HalvingAndMultiplyingItems()
	{
		// Items 21 and 22 halve past level 45 and again past 75: 80 -> 32.5 + 40 = 72.5 -> 40 + 36.25.
		Assert.Equal(76.25f, Item(21, 1, limitLine: 1000).GetParaP1(80, false));
		// Item 36 is multiplied by 4 at each of levels 10, 50 and 100.
		Assert.Equal(100f * 64, Item(36, 1, limitLine: 1000).GetParaP1(100, false));
		// Item 46 has its own formula and is the only one with a second value, 5 a level.
		Assert.Equal(20 * 2 * 3 + 3 * 2 * 0.5f * 2, Item(46, 0).GetParaP1(3, false));
		Assert.Equal(15f, Item(46, 0).GetParaP2(3, false));
		Assert.Equal(0f, Item(1, 1000).GetParaP2(3, false));
	}
}
