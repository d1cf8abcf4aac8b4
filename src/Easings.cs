/// <summary>
/// Maps elapsed time t of duration d onto start b plus change c; the shared linear instance returns
/// c*t/d+b.
/// </summary>
public abstract class Easings
{
    public abstract float Calculate(float t, float b, float c, float d);
}

public class LinearEaseNone : Easings
{
    public override float Calculate(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
}

public static class Linear {

    public static readonly Easings EaseNone = new LinearEaseNone();
}
