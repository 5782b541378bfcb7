/*
 * Drives an orbiting scene camera. While underControl is true, finger drags swing it around the
 * origin within horizontal and vertical angle limits, and pinches zoom its field of view within a
 * range. The target pose comes from Start or setTargetPositionByNumber; directlySet snaps to it,
 * while startLayDown lets LateUpdate glide there.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera myCamera;
    /// <summary>
    /// transform 
    /// </summary>
    private Transform myTransform;
    /// <summary>
    /// 最大视野
    /// </summary>
    public float maxFOV = 65;
    /// <summary>
    /// 最小视野
    /// </summary>
    public float minFOV = 42;

    /// <summary>
    /// 水平角度上限
    /// </summary>
    public float xAngleMax = 310;

    /// <summary>
    /// 水平角度下限
    /// </summary>
    public float xAngleMin = 50;

    /// <summary>
    /// 垂直角度上限
    /// </summary>
    public float yAngleMax = 80;

    /// <summary>
    /// 垂直角度下限
    /// </summary>
    public float yAngleMin = 30;

    /// <summary>
    /// 摄像机看原点
    /// </summary>
    private Vector3 lookPos = new Vector3(0, 3, 0);

    private Vector3 targetPosition;

    private Quaternion targetRotation;

    private bool layDown = false;

    private float timer = 0;

    private float layDownTime = 2.5f;

    public bool underControl = false;

    void OnEnable()
    {
        FingerGestures.OnDragMove += moveCam;
        FingerGestures.OnPinchMove += pinchCam;
    }

    void OnDisable()
    {
        FingerGestures.OnDragMove -= moveCam;
        FingerGestures.OnPinchMove -= pinchCam;
    }
    /// <summary>
    /// start
    /// </summary>
	void Start () {
        myTransform = transform;
        targetPosition = new Vector3(-14.86765f,11.07814f,-11.55161f);
        targetRotation = Quaternion.Euler(23.48f, 52.15f, 0);
	}

    /// <summary>
    /// Picks the target position by count bands: up to 2, 3-4, 5-6 and 7-8. Any value above 8
    /// leaves the previous target in place, and the rotation is never changed here.
    /// </summary>
    public void setTargetPositionByNumber(int pNumber)
    {
        if (pNumber <= 2)
        {
            targetPosition = new Vector3(-9.52f,8.35f,-9.34f);
        }
        else if (pNumber >= 3 && pNumber <= 4)
        {
            targetPosition = new Vector3(-12.06f,9.53f,-9.37f);
        }
        else if (pNumber >= 5 && pNumber <= 6)
        {
            targetPosition = new Vector3(-12.22f,9.62f,-9.49f);
        }
        else if (pNumber >= 7 && pNumber <= 8)
        {
            targetPosition = new Vector3(-14.86765f, 11.07814f, -11.55161f);
        }
    }

    public void directlySet()
    {
        if (myTransform == null)
        {
            myTransform = transform;
        }
        myTransform.position = targetPosition;
        myTransform.rotation = targetRotation;
    }

    public void startLayDown(float pTime)
    {
        layDown = true;
        timer = 0;
        layDownTime = pTime;
        // A new TweenFOV component is added on each call. It tweens from the current field of view
        // to 50 over one second, independent of pTime.
        TweenFOV fov = myCamera.gameObject.AddComponent<TweenFOV>();
        fov.duration = 1;
        fov.from = myCamera.fov;
        fov.method = UITweener.Method.Linear;
        fov.to = 50;
        fov.style = UITweener.Style.Once;
        fov.Play(true);
    }

    void moveCam(Vector2 pFingerPos, Vector2 pDelta)
    {
        if (!underControl)
        {
            return;
        }
        // Drag deltas become degrees per frame: a delta.x of 5 at deltaTime 0.02 gives 5*10*0.02 =
        // 1 degree around the world up axis through the origin.
        float xOffset = pDelta.x * 10;
        float yOffest = -pDelta.y * 10;
        Vector3 newPosition = myTransform.localPosition;
        Vector3 newXPosition = Quaternion.AngleAxis(xOffset * Time.deltaTime,Vector3.up) * myTransform.localPosition;
        float ang = UsefulMath.angleAroundAxis(new Vector3(newXPosition.x, 0, newXPosition.z), Vector3.forward, Vector3.up) + 90;
        
        // The horizontal angle is wrapped into 0-360 so it can be compared with the limits. The
        // step is kept only when strictly between xAngleMin and xAngleMax; otherwise the
        // horizontal part is dropped.
        if (ang < 0)
        {
            ang += 360;
        }
        if (ang > xAngleMin && ang < xAngleMax)
        {
            newPosition = newXPosition;
        }
        // The vertical step is tested on its own, against the angle from straight up, so a
        // rejected horizontal move does not block it.
        Vector3 newYPosition = Quaternion.AngleAxis(yOffest * Time.deltaTime, new Vector3(0f, 0f, 0f) + myTransform.right) * newPosition;
        float angY = Vector3.Angle(newYPosition, Vector3.up);
        if (angY > yAngleMin && angY < yAngleMax)
        {
            newPosition = newYPosition;
        }

        myTransform.localPosition = newPosition;
        myTransform.LookAt(lookPos);
    }

    void pinchCam(Vector2 pFingerPos1, Vector2 pFingerPos2, float pDelta)
    {
        if (!underControl)
        {
            return;
        }
        // Spreading the fingers lowers the FOV: at 50 with pDelta 10 the result is 48, which is
        // then clamped into minFOV..maxFOV.
        float newFOV = myCamera.fieldOfView - pDelta * 0.2f;
        if (newFOV > maxFOV)
        {
            newFOV = maxFOV;
        }
        else if (newFOV < minFOV)
        {
            newFOV = minFOV;
        }
        myCamera.fieldOfView = newFOV;
    }

    void LateUpdate()
    {
        if (layDown)
        {
            timer += Time.deltaTime;
            // Each frame moves a deltaTime*layDownTime fraction of the remaining way, so the
            // approach slows near the target. pTime therefore sets both this speed and how long
            // the glide runs.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, Time.deltaTime * layDownTime);
            myTransform.localPosition = Vector3.Slerp(myTransform.localPosition, targetPosition, Time.deltaTime * layDownTime);
            if (timer >= layDownTime)
            {
                layDown = false;
            }
        }
    }
}
