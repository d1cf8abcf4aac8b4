/*
 * Holds the icon, name and description UI references for one list entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class KakeraListContent : MonoBehaviour
{
  public Image imageIcon;
  public TextMeshProUGUI textName;
  public TextMeshProUGUI textSetumei;
  public RectTransform imageIconRT;

}
