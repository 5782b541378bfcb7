/*
 * Waiting spinner at z -4100, lower than the tip views' -3000 and -3500, that rotates
 * rotatingCircle each frame in proportion to deltaTime.
 */
using UnityEngine;

public class WaitingView : MonoBehaviour
{
    public Transform rotatingCircle;

    private void Start()
    {
        transform.localPosition = new Vector3(0, 0, -4100);
    }

    private void Update()
    {
        if (rotatingCircle != null)
        {
            rotatingCircle.RotateAround(Vector3.forward, Time.deltaTime * 10);
        }
    }
}
