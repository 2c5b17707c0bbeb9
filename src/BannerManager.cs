using UnityEngine;

public class BannerManager : MonoBehaviour
{

    void OnEnable()
    {
        // Logged at error level, so it shows even in error-only log filters.
        Debug.LogError("BANNER CALLED");
    }
} //end of class BannerManager
