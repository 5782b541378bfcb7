/*
 * On start, hides the iphone4Map object and turns on all four layer objects, so the layered map is
 * the one displayed.
 */
using UnityEngine;

public class MainSceneMapAdapter : MonoBehaviour
{

    public GameObject iphone4Map;
    public GameObject layer1;
    public GameObject layer2;
    public GameObject layer3;
    public GameObject layer4;

    void Start()
    {
        iphone4Map.SetActive(false);
        layer1.SetActive(true);
        layer2.SetActive(true);
        layer3.SetActive(true);
        layer4.SetActive(true);
    }
}
