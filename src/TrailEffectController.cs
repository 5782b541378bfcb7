/*
 * Places a trail effect at its configured offset, scale and yaw when it runs. When autoDestroy is
 * set, it destroys the effect after stayTime. It has no growth and no fade.
 */
using UnityEngine;

public class TrailEffectController : EffectController
{

    public TrailEffectController()
    {

    }

    public override void excute()
    {
        base.excute();

        myTransform = transform;
        if (autoDestroy)
            Destroy(gameObject, stayTime);

        myTransform.localPosition = new Vector3(xOffset, yOffset, zOffset);
        myTransform.localScale = Vector3.one * originalScale;
        myTransform.localRotation = Quaternion.Euler(0, yAngel, 0);
    }
}
