/*
 * Runs an action after a delay in seconds, as a DOTween sequence of an interval followed by the
 * callback.
 */
using DG.Tweening;
using UnityEngine;

public class DelayCallAction : MonoBehaviour {

    public static DelayCallAction Instance;

    void Awake()
    {
        Instance = this;
    }

    public void DelayStart(float Seconds, System.Action Action)
    {
        DOTween.Sequence().AppendInterval(Seconds).AppendCallback(Action);
    }
}
