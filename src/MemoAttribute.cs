using System;

/// <summary>
/// A note on a field for the inspector; it changes nothing at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MemoAttribute : Attribute
{
    public MemoAttribute(string memo)
    {
    }
}
