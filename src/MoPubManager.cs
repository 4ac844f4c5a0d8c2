using UnityEngine;

public class MoPubManager : MonoBehaviour
{
    /// <summary>
    /// the state of interstitial ad on first subscibe to the event
    /// </summary>
    public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;
    /// <summary>
    /// Shared by every instance as a static; starts at NONE until a state change is written.
    /// </summary>
    public enum INTERSTITIAL_STATES
    {
        NONE,
        LOADING,
        LOADED,
        DISPLAYED,
        FAILED,
        EXPIRED
    }

}
