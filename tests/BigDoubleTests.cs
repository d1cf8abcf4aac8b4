/*
 * Checks the big-number type behind coins and costs. A value is held as a mantissa num of at most
 * sixteen digits, times ten to the power zeroKETA, with sumKETA as its total digit count. The
 * tests trace carries and borrows between mantissa and exponent, products beyond double range,
 * operator results, the three int variants, comparison and save-array round trips.
 */
using Xunit;

// The big-number rules that coins, costs and the coin formula rest on.
public class BigDoubleTests
{
	[Fact]
	public void SetKeepsSixteenDigitsAndCountsTheRest()
	{
		// 1.5e20 has 21 digits; keeping 16 leaves num 1.5e15 and zeroKETA 5, since 1.5e15 * 10^5 =
		// 1.5e20.
		var b = new BigDoubleGALBETIA(1.5e20);
		Assert.Equal(1.5e15, b.num);
		Assert.Equal(5, b.zeroKETA);
		Assert.Equal(21, b.sumKETA);
		Assert.Equal(1.5e20, b.getDouble(), 1e5);
	}

	[Fact]
	public void AdditionCarriesIntoTheExponentAndSubtractionTakesItBack()
	{
		var b = new BigDoubleGALBETIA(9e15);
		// 9e15 + 2e15 = 1.1e16 has 17 digits, so one digit moves into zeroKETA.
		b.plu(2e15);
		Assert.Equal(1, b.zeroKETA);
		Assert.Equal(17, b.sumKETA);
		Assert.Equal(1.1e16, b.getDouble(), 1);

		b.mainasu(1e16);
		Assert.Equal(0, b.zeroKETA);
		Assert.Equal(1e15, b.num);
		Assert.Equal(16, b.sumKETA);
	}

	[Fact]
	public void MultiplyingBigNumbersAddsTheirDigitCountsPastDoubleRange()
	{
		var b = new BigDoubleGALBETIA(1e200);
		b.kakeru(new BigDoubleGALBETIA(1e200));
		Assert.Equal(401, b.sumKETA);
		// A value past double range reads as -1 from getDouble.
		Assert.Equal(-1, b.getDouble());
		// Far past double, a double compared to it is always smaller.
		Assert.True(b > 1e300);
		// Adding something 290 or more digits smaller leaves it as it is.
		b.plu(1);
		Assert.Equal(401, b.sumKETA);
	}

	[Fact]
	public void OperatorResultsStayAsTheyWereMadeAndNestOnTheRight()
	{
		var one = new BigDoubleGALBETIA(1);
		var two = new BigDoubleGALBETIA(2);
		// These three are read again only after the later operations, to show those left them
		// unchanged.
		BigDoubleGALBETIA sum = one + two, difference = one - two, product = two * 3;
		Assert.Equal(13, (one + (two + 10)).getDouble());
		Assert.Equal(12, (one - (two - 13)).getDouble());
		Assert.Equal(6, (two * 4 - two * 1).getDouble());
		Assert.Equal((3.0, -1.0, 6.0), (sum.getDouble(), difference.getDouble(), product.getDouble()));
	}

	[Fact]
	public void TheIntTypesAddAFarLargerValueAndCountTheWholeValuesDigits()
	{
		var a = new intGALBETIA(); var b = new intGALBETIA();
		a.set(5); b.set(1e80);
		a.plu(b);
		var a2 = new intGALBETIA2(); var b2 = new intGALBETIA2();
		a2.set(5); b2.set(1e80);
		a2.plu(b2);
		var a4 = new intGALBETIA4(); var b4 = new intGALBETIA4();
		a4.set(5); b4.set(1e80);
		a4.plu(b4);
		// Adding 1e80 to 5 leaves exactly the fields of the 1e80 operand, for each of the three
		// types.
		Assert.Equal((b.num, b.zeroKETA), (a.num, a.zeroKETA));
		Assert.Equal((b2.num, b2.zeroKETA, b2.sumKETA), (a2.num, a2.zeroKETA, a2.sumKETA));
		Assert.Equal((b4.num, b4.zeroKETA), (a4.num, a4.zeroKETA));
		// The digit count stays the count of the whole value, set directly or reached by adding.
		Assert.Equal(81, b2.sumKETA);
		b2.set(9e14);
		b2.plu(2e14);
		Assert.Equal(16, b2.sumKETA);
	}

	[Fact]
	public void ComparisonFollowsSignAndDigits()
	{
		var big = new BigDoubleGALBETIA(1e30);
		var less = new BigDoubleGALBETIA(9e29);
		var negative = new BigDoubleGALBETIA(-1e30);
		Assert.True(big > less);
		Assert.True(less < big);
		Assert.True(negative < less);
		Assert.Equal(0, big.isMyBig(new BigDoubleGALBETIA(1e30)));
		Assert.True(new BigDoubleGALBETIA(0) == 0);
		Assert.True(less >= 9e29);
	}

	[Fact]
	public void SaveArrayRoundTrips()
	{
		var b = new BigDoubleGALBETIA(1.25e40);
		// Cloning the save array keeps the copy from sharing it with b.
		var copy = new BigDoubleGALBETIA().set((double[])b.getSaveArray().Clone());
		Assert.True(copy == b);
		Assert.Equal(41, copy.sumKETA);
	}
}
