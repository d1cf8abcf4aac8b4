/*
 * At Start, fills each texts[i] with the L.g lookup of ls[i], and text with the lookup of l when l
 * is set, then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>言語を表示させるスクリプト
/// /// varGLVersionが1の時はUIText.text = L.g("文字列");を使う
/// </summary>
public class FirstL : MonoBehaviour
{
    public Text text;
    public Text[] texts;
    public string[] ls;
    public string l = string.Empty;


    void Start()
    {
        if (ls != null)
        {
            // The count comes from texts, so ls must be at least as long.
            for (int i = 0, s = texts.Length; i < s; i++)
            {
                texts[i].text = L.g(ls[i]);
            }
        }
        if (l != string.Empty)
        {
            text.text = L.g(l);
        }
        this.enabled = false;
    }
}
