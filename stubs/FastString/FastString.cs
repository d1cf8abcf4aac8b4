// Working replacement for the FastString string builder (global namespace), with the members the
// game calls: Clear, Append of text and whole numbers, ToString, and the game's CA (Clear then Append).
using System.Text;

public class FastString
{
	readonly StringBuilder sb;

	public FastString(int capacity) { sb = new StringBuilder(capacity); }

	public FastString Clear() { sb.Clear(); return this; }
	public FastString Append(string value) { sb.Append(value); return this; }
	public FastString Append(int value) { sb.Append(value); return this; }
	public FastString CA(string value) { return Clear().Append(value); }
	public override string ToString() { return sb.ToString(); }
}
