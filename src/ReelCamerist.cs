/*
 * Plays a reel transition: it starts the fader, turns on reelCamera, runs callBack once the
 * fader's fadeTime has passed, then plays two position tweens for half a second. rollOver ends the
 * sequence by running the finish callback and destroying tex and this object.
 */
using UnityEngine;
using System.Collections;

public class ReelCamerist : MonoBehaviour {

    public Camera reelCamera;
    public Renderer photoPlane;

    private Texture2D tex;

    public ColorFader fader;

    private float rollingTime = 0.5f;

    public TweenPosition reelTweenPos;
    public TweenPosition scrollTweenPos;

    private EventWithNoArgs callBack;
    private EventWithNoArgs finishCallBack;

    public void transition(EventWithNoArgs pCallBack,EventWithNoArgs pFinishCallBack)
    {
        // Both callbacks are invoked without a null check, so each must be supplied.
        callBack = pCallBack;
        finishCallBack = pFinishCallBack;
        fader.excute(true);
        StartCoroutine(screenShot());
    }

    private IEnumerator screenShot()
    {
        reelCamera.enabled = true;

        yield return new WaitForSeconds(fader.fadeTime);

        callBack();
        startRoll(0);
    }

    public void startRoll(float pDelay)
    {
        // Both tweens share one delay and duration, so they move in step.
        reelTweenPos.delay = pDelay;
        reelTweenPos.duration = rollingTime;
        reelTweenPos.enabled = true;
        reelTweenPos.Play(true);

        scrollTweenPos.delay = pDelay;
        scrollTweenPos.duration = rollingTime;
        scrollTweenPos.enabled = true;
        scrollTweenPos.Play(true);
    }

    private void rollOver()
    {
        finishCallBack();
        Destroy(tex);
        Destroy(gameObject);
    }

}
