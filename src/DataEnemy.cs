using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The monster table: sprite counts, normal or boss mode and the floors each monster appears on.
/// Loaded from DataEnemy.json.
/// </summary>
public class DataEnemy : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.Serializable]
    public class Param
    {
        public int ID;
        public int a;
        public int b;
        public string Mode;
        public int Every1;
        public int Every2;
        public int Kotei1;
        public int Kotei2;
    }
}
