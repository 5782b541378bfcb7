using UnityEngine;
/// <summary>
/// 安卓退出
/// </summary>
public class AndroidSetting : MonoBehaviour
{

    GameObject mTuiChu;
    private int i=0;
    // Use this for initialization
    void Start()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
                NdCP.ExitGame();
        }
    }
}
