/*
 * Switches its own GameObject on or off on request.
 */
using UnityEngine;

public class FingerHint : MonoBehaviour {

    public void setShowFinger()
    {
        gameObject.SetActive(true);
    }

    public void stopShowFinger()
    {
        gameObject.SetActive(false);
    }
}
