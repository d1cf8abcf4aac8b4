/*
 * Holds only a MovieADManager reference set through the Inspector.
 */
using UnityEngine;

public class UnityAdsScript : MonoBehaviour
{
    public MovieADManager movieADManaC;
}
