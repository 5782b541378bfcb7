/*
 * Scrolls five parallax layers sideways from finger drags, then keeps them gliding after release
 * at a speed that fades to zero over inertiaDuration. Drag callbacks move the layers directly and
 * record the last delta, Update applies the inertia, and moveLayers clamps the accumulated offset
 * between leftLimit and rightLimit.
 */
using UnityEngine;

public class MapDragComponent : MonoBehaviour {

    public float inertia = 6.0f;
    public float inertiaDuration = 2.0f;
    public Transform layer1;
    public Transform layer2;
    public Transform layer3;
    public Transform layer4;
    public Transform layer5;
    public float leftLimit;
    public float rightLimit;
 
    private float scrollVelocity;
    private float speed;
    /// <summary>
    /// Accumulated scroll offset in drag units, kept within leftLimit and rightLimit by moveLayers.
    /// </summary>
    private float totalMoveNum;
    private float touchEndTime;

    void OnEnable()
    {
        FingerGestures.OnDragBegin+=moveStart;
        FingerGestures.OnDragMove +=moveOn;
        FingerGestures.OnDragEnd +=moveEnd;
        GameData.singleTon().registerEvent(CommandName.ActivityCaravanCheckData, updateCaravanData);
    }
    void OnDisable()
    {
        FingerGestures.OnDragBegin -= moveStart;
        FingerGestures.OnDragMove -= moveOn;
        FingerGestures.OnDragEnd-= moveEnd;
        GameData.singleTon().unregisterEvent(CommandName.ActivityCaravanCheckData, updateCaravanData);
    }
    void updateCaravanData()
    {
    }
    void Update()
    {
        if (Mathf.Abs(scrollVelocity) > 0.0001f)
        {
            // Example: a last drag delta of 12 with inertia 6 gives a velocity of 72; halfway
            // through inertiaDuration t is 0.5, and this frame moves at 36 units per second.
            var t = (Time.time - touchEndTime) / inertiaDuration;
            var frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
            bool hasMoved = moveLayers(-frameVelocity * Time.deltaTime);
            // Hitting a limit stops the glide at once.
            if (hasMoved)
            {
                scrollVelocity = 0;
            }
            if (t >= 1f)
            {
                scrollVelocity = 0;
            }
        }

        // A new touch cancels any remaining glide.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            scrollVelocity = 0;
        }
    }

    void moveStart(Vector2 pFingerPos,Vector2 pStartPos)
    {
        scrollVelocity = 0;
    }
    void moveOn(Vector2 pFingerPos, Vector2 pDelta)
    {
        scrollVelocity = 0;
        moveLayers(-pDelta.x);
        speed = pDelta.x;
    }
    void moveEnd(Vector2 pFingerPos)
    {
        touchEndTime = Time.time;
        scrollVelocity = speed * inertia;
    }


    /// <summary>
    /// Returns true when the move was clamped. Example: with totalMoveNum 90 and rightLimit 100, a
    /// move of 20 becomes 10, and layer1 then shifts 0.02 world units.
    /// </summary>
    bool moveLayers(float pMoveNum)
    {
        bool totalLimited = true;
        float predictTotalMoveNum = totalMoveNum + pMoveNum;
        if (predictTotalMoveNum > rightLimit)
        {
            pMoveNum = rightLimit - totalMoveNum;
            totalMoveNum = rightLimit;
            totalLimited = true;
        }
        else if (predictTotalMoveNum < leftLimit)
        {

            pMoveNum = leftLimit - totalMoveNum;
            totalMoveNum = leftLimit;
            totalLimited = true;
        }
        else
        {
            totalMoveNum = predictTotalMoveNum;
            totalLimited = false;
        }

        // Each layer moves by its own factor, which gives the parallax; layer4 moves least.
        layer1.position = new Vector3(layer1.position.x + (pMoveNum * 0.002f), layer1.position.y, layer1.position.z);
        layer2.position = new Vector3(layer2.position.x + (pMoveNum * 0.001f), layer2.position.y, layer2.position.z);
        layer3.position = new Vector3(layer3.position.x + (pMoveNum * 0.0005f), layer3.position.y, layer3.position.z);
        layer4.position = new Vector3(layer4.position.x + (pMoveNum * 0.0001f), layer4.position.y, layer4.position.z);
        layer5.position = new Vector3(layer5.position.x + (pMoveNum * 0.0003f), layer5.position.y, layer5.position.z);
        return totalLimited;
    }
    public void fixLayersByAmount(float pAmount)
    {
        // One unit of pAmount equals 500 drag units, applied in the opposite direction.
        float moveNum = pAmount * 500f;
        moveLayers(-moveNum);
    }
    

}
