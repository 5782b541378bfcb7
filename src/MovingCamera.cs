/*
 * Moves a camera object along one local axis with iTween at a given speed, and keeps a bound
 * camera's local position following it every frame. changeDepth toggles the camera together with
 * its optional particles, and startWithSpeed can also grow an optional light object.
 */
using UnityEngine;

public class MovingCamera : MonoBehaviour {
    
    /// <summary>
    /// 运动轴
    /// </summary>
    public string axis;

    /// <summary>
    /// 运动量
    /// </summary>
    public float movingAmount;

    /// <summary>
    /// 仅用于red case 2运动场景的粒子
    /// </summary>
    public GameObject particles;

    public GameObject light;

    /// <summary>
    /// 绑定的摄像机
    /// </summary>
    private Transform bindCamTrans;

    /// <summary>
    /// 自身摄像机Component
    /// </summary>
    private Camera selfCam;

    void Start()
    {
        selfCam = camera;
    }

    /// <summary>
    /// 设置camera的depth
    /// </summary>
    public void changeDepth(int pDepth, bool pEnabled)
    {
        // Lets changeDepth work before Start has cached the camera.
        if (selfCam == null)
        {
            selfCam = camera;
        }
        selfCam.depth = pDepth;
        selfCam.enabled = pEnabled;
        if (particles != null)
        {
            particles.SetActive(pEnabled);
        }
    }

    /// <summary>
    /// 绑定摄像机
    /// </summary>
    public void bindCamera(Transform pCamTrans)
    {
        // Null unbinds. Otherwise the bound camera takes this object's local position and world
        // rotation once, and Update keeps copying only the position.
        bindCamTrans = pCamTrans;
        if (pCamTrans == null)
        {    
            return;
        }
        pCamTrans.localPosition = transform.localPosition;
        pCamTrans.rotation = transform.rotation;
    }

    /// <summary>
    /// 根据pSpeed开始运动camera
    /// </summary>
    public void startWithSpeed(float pSpeed)
    {
        if (axis.Equals("x"))
        {
            // Duration is distance over speed, so movingAmount -20 at pSpeed 5 runs 4 seconds,
            // linearly. An axis other than "x" or "z" moves nothing but still scales the light.
            iTween.MoveTo(gameObject,iTween.Hash(axis,transform.localPosition.x + movingAmount,"time",Mathf.Abs(movingAmount) / pSpeed,"easetype","linear"));
        }
        else if (axis.Equals("z"))
        {
            iTween.MoveTo(gameObject, iTween.Hash(axis, transform.localPosition.z + movingAmount, "time", Mathf.Abs(movingAmount) / pSpeed, "easetype", "linear"));
        }
        if (light != null)
        {
            iTween.ScaleTo(light,iTween.Hash("scale",new Vector3(10,10,10),"time",Mathf.Abs(movingAmount) / pSpeed,"easetype", iTween.EaseType.easeOutSine));
        }
    }

    /// <summary>
    /// 在update中循环摄像机到指定位置
    /// </summary>
    void Update()
    {
        if (bindCamTrans != null)
        {
            bindCamTrans.localPosition = transform.localPosition;
        }
    }

}
