/*
 * Runs the loading screen's awake setup, then the reward window's, from one Awake.
 */
using UnityEngine;

public class AwakeInitMana : MonoBehaviour
{
    public AllLoadingScreen allLoadingScreen;

    public SelectOneWindow_HousyuKakutokuWindow selectOneWindow_HousyuKakutokuWindow;

    private void Awake()
    {
        allLoadingScreen.awakeInit();
        selectOneWindow_HousyuKakutokuWindow.awakeInit();
    }

    
}
