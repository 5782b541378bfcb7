using UnityEngine;

public class GuideView : BaseView
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void NextStep()
    {
        //引导步加1
        GuideMananger.Instance.Action();
        GuideMananger.Instance.NextSetp();
        closeView();
    }
}
