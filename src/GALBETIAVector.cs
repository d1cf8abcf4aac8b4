/*
 * Vector3 helpers that combine only the x and y of two vectors and always return z = 10.
 */
using UnityEngine;
public static class GALBETIAVector
{
    private static Vector3 zeroV3_z10 = new Vector3(0, 0, 10);

    public static Vector3 PlusXY_Z10(Vector3 v1, Vector3 v2)
    {
        var mery = zeroV3_z10;
        mery.x = v1.x + v2.x;
        mery.y = v1.y + v2.y;
        return mery;
    }

    public static Vector3 MinusXY_Z10(Vector3 v1, Vector3 v2)
    {
        var mery = zeroV3_z10;
        mery.x = v1.x - v2.x;
        mery.y = v1.y - v2.y;
        return mery;
    }
    /// <summary>
    /// Forms a weighted sum per axis; for example, weights 0.25 and 0.75 blend a quarter of v1 with
    /// three quarters of v2.
    /// </summary>
    public static Vector3 Wariai(Vector3 v1, float w1, Vector3 v2, float w2)
    {
        var mery = zeroV3_z10;
        mery.x = v1.x * w1 + v2.x * w2;
        mery.y = v1.y * w1 + v2.y * w2;
        return mery;
    }
}
