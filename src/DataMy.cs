using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soldier table: one row per soldier kind. Loaded from DataMy.json.
/// </summary>
public class DataMy : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        public string Name;
        public float Hp;
        public float Atk;
        public float CoinP1;
        public float CoinP2;
        public float Speed;
        public float AddTime;
    }
}
