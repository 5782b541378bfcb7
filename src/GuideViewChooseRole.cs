/*
 * Starts the assigned position tween when Finish is invoked.
 */
using UnityEngine;

public class GuideViewChooseRole : MonoBehaviour {

    public TweenPosition tween;
	
    void Finish()
    {
        tween.enabled = true;
    }
}
