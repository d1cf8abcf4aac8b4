using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How each item comes out of the gold treasure boxes. Loaded from Excel_item_GetOP.json.
/// </summary>
public class Excel_item_GetOP : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        public int ID;
        public int BoxGold1;
        public int BoxGold1_GetLV;
        public float BoxGold2_Min;
        public float BoxGold2_Max;
    }
}
