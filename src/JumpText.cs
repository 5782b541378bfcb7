/*
 * Floating text. It projects a world position, raised by hFactor, to the screen and converts it
 * with UsefulMath.recountOnScreen. It then tweens the text 100 units upward and destroys itself
 * after 1.5 seconds.
 */
using UnityEngine;

public class JumpText : MonoBehaviour
{
    public UILabel showLabel;

    private Transform myTransform;
    private Transform camTransform;
    private TweenPosition tweenPos;

    void Awake()
    {
        myTransform = this.transform;
        camTransform = Camera.main.transform;
        tweenPos = this.GetComponent<TweenPosition>();
    }

    public void ShowText(Transform camT, string text, Vector3 position, float hFactor, Color pColor)
    {
        showLabel.text = text;
        showLabel.material.color = pColor;
        // If there was no main camera at Awake, the label keeps its current local position but
        // still tweens and self-destructs.
        if (camTransform != null)
        {
            Vector3 v = camTransform.camera.WorldToScreenPoint(position + Vector3.up * hFactor);
            myTransform.localPosition = UsefulMath.recountOnScreen(v);
        }

        //做个移动
        tweenPos.from = myTransform.localPosition;
        tweenPos.to = myTransform.localPosition + Vector3.up * 100f;
        tweenPos.enabled = true;

        GameObject.Destroy(this.gameObject, 1.5f);
    }
}
