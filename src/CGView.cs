using UnityEngine;

public class CGView : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GuideMananger.Instance.NextSetp();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
