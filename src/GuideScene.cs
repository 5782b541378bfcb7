/*
 * Plays the opening tutorial scene by activating child step objects in turn, handing off to the
 * "guide_info" scene at index 2 and to the game once the steps run out.
 */
using CALVAVEXCore;
using UnityEngine;

public class GuideScene : MonoBehaviour
{

    public GameObject[] Steps;
    int stepIndex;
    // Use this for initialization
    void Start()
    {
        if (GuideMananger.Instance.IsCG())
        {
            stepIndex = 0;
        }
        else
        {
            // Starting at 2 makes ChangeView finish the CG and load "guide_info" at once.
            stepIndex = 2;
        }
        ChangeView();
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void NextStep()
    {
        GuideMananger.Instance.NextSetp();
        Destroy(Steps[stepIndex++]);
        ChangeView();
    }

    void ChangeView()
    {
        if (stepIndex < Steps.Length && stepIndex != 2)
        {
            Steps[stepIndex].SetActive(true);
        }
        else if (stepIndex == 2)
        {
            GuideRequester.requestFnishCG();
            Application.LoadLevel("guide_info");
        }
        else
        {
            PopViewManager.showWaiting(true);
            CommonDataRequester.requestComeInGame();
        }
    }
}
