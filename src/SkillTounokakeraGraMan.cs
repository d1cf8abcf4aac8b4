/*
 * Holds inspector-assigned skill, item and shop sprite arrays plus shop scale values.
 */
using UnityEngine;

public class SkillTounokakeraGraMan : MonoBehaviour
{

    public Sprite[] skill;//技力を５増やす豆のかけら
    public Sprite[] item;//技力を５増やす豆のかけら
    public Sprite[] shop;//技力を５増やす豆のかけら
    public float[] shopScale;//ショップScale
}
