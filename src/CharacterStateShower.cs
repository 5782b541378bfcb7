/*
 * Floating name and health bar that follows a target Transform every frame, sitting 4.5 units
 * above it and copying the main camera's rotation so it faces the view.
 */
using UnityEngine;

public class CharacterStateShower : MonoBehaviour
{
    public UILabel nameLabel;
    public SliderController healthBar;

    private Transform myTransform;
    private Transform targetTransform;
    private Camera cam;
    private Transform camTrans;

    void Awake()
    {
        myTransform = transform;
        cam = Camera.main;
        camTrans = cam.transform;
    }

    void Update()
    {
        if (targetTransform != null && cam != null)
        {
            myTransform.position = targetTransform.position + Vector3.up * 4.5f;
			myTransform.rotation = camTrans.rotation;
        }
    }

    public void setTarget(Transform pTransform)
    {
        targetTransform = pTransform;
    }

    public void setHealthBar(float cur, float max)
    {
        // A zero max would divide by zero, so the bar is left unchanged. Otherwise it slides from
        // its current value to cur/max, so 30 of 120 gives 0.25.
        if (max == 0f)
            return;
        healthBar.slideTo(cur / max, 0.3f, healthBar.GetComponent<UISlider>().sliderValue);
    }

    public void setName(string name)
    {
        nameLabel.text = name;
    }
}
