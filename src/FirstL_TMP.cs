/*
 * At Start, sets each configured TextMeshProUGUI to what L.getStr_FirstL_TMP returns for its key
 * and mode, then destroys this component so the replacement happens only once.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>言語を表示させるスクリプト</summary>
public class FirstL_TMP : MonoBehaviour
{
    [Serializable]
    internal class TMPc
    {
        //TypeがstringとTMPro.TextMeshProUGUIとintのものをセットしたクラス
        [SerializeField]
        internal string key;
        [SerializeField]
        internal TextMeshProUGUI tmp;
        [SerializeField]
        internal int mode;
    }

    [SerializeField]
    TMPc[] textsTMP;

    void Start()
    {
        // textsTMP must be non-null here; an empty array skips the loop but the component is still
        // destroyed.
        int l = textsTMP.Length;
        if (l != 0)
        {
            //セットしたすべてのTextを言語ごとのものに変更
            for (int i = 0; i < l; i++)
            {
                TMPc a = textsTMP[i];
                a.tmp.text = L.getStr_FirstL_TMP(a.key, a.mode);
            }
        }
        //このスクリプトを消したり無効化したりする
        Destroy(this);
        this.enabled = false;
    }
}
