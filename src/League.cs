/// <summary>
/// The time-ranking play modes: 10 minutes or 20 minutes.
/// </summary>
public static class League
{
    public const int S10 = 0;
    public const int S20 = 1;
}
