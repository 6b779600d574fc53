/*
 * On each enable, hides its own GameObject according to the game's button mode. AlwaysShow leaves
 * it alone, AlwaysHide always hides it, and HideWithAdsOn hides it only when ads are off.
 */
using UnityEngine;

public class AdsButtonControl : MonoBehaviour
{
    private void OnEnable()
    {
        switch (GameManager.Instance.adsButtonHideMode)
        {
            case GameManager.AdsButtonControl.AlwaysShow:
                break;
            case GameManager.AdsButtonControl.HideWithAdsOn:
                if (!GameManager.Instance.AdsOn)
                {
                    gameObject.SetActive(false);
                }
                break;
            case GameManager.AdsButtonControl.AlwaysHide:
                gameObject.SetActive(false);
                break;
        }
    }
}
