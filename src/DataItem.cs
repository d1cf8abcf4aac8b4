using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item table: drop ranks, effect values and limits of each item. Loaded from DataItem.json.
/// </summary>
public class DataItem : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        public int id;
        public float droprank;
        public float droprank2;
        public float plusPara;
        public float plusPara2;
        public float plusLimitPara;
        public float plusLimitLine;
        public int max;
        public string parameMaeStr;
        public string prameAfterStr;
        public int sort;
    }
}
