/*
 * Component holding three serialized UI Image references, back, ico and bikkuri, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakarabakoBounsButton : MonoBehaviour
{
    public Image back;
    public Image ico;
    public Image bikkuri;
}
