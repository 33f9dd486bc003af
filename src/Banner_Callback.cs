/*
 * Forwards the banner's callback to the achievement controller's queue check.
 */
using UnityEngine;
using UnityEngine.UI;

public class Banner_Callback : MonoBehaviour {
    public Achievement_Controller currentAC;
    public void callBack()
    {
        currentAC.checkAchievementQueue();
    }
}
