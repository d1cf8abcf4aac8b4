using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared scratch objects, reused to avoid allocations. A value read from here is valid only until
/// the next user overwrites it; main thread only.
/// </summary>
public static class GALBETIATemp
{
    public static BigDoubleGALBETIA bigDouble1 = new BigDoubleGALBETIA();
    public static BigDoubleGALBETIA bigDouble2 = new BigDoubleGALBETIA();
    public static BigDoubleGALBETIA bigDouble3 = new BigDoubleGALBETIA();
    public static FastString fStr64 = new FastString(64);
    public static Dictionary<string, Sprite> dictStrSp = new Dictionary<string, Sprite>();
    public static Vector2 v21 = new Vector2(1f, 1f);
    public static Vector2 v2_00 = new Vector2(0f, 0f);
    public static Vector2 v2_11 = new Vector2(1f, 1f);
    public static Vector3 v31 = new Vector3(1f, 1f, 1f);
    public static Vector3 v3_111 = new Vector3(1f, 1f, 1f);
}
