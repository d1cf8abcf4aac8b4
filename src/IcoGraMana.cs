/*
 * Exposes four inspector-assigned icon sprites through a static reference set in Awake, for other
 * scripts to read after this wakes.
 */
using UnityEngine;

public class IcoGraMana : MonoBehaviour
{
    public static IcoGraMana inst;//自分への参照

    public Sprite icoBikkuri;//びっくり黄色インジケータ
    public Sprite icoDougaGetWindow;//動画の使用がウィンドウに記載できるように
    public Sprite icoHoutiCoinWindow;//転職時に必要な宝物
    public Sprite icoOnInterAdBeforWindow;//リザルトボタンのインタースティシャル広告前のボタン

    private void Awake()
    {
        inst = this;//自分への参照
    }
}
