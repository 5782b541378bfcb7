/*
 * Loading screen that shows a random tip from GameData on Start.
 */
using UnityEngine;

public class LoadingView : MonoBehaviour
{
	public UILabel loadText;
	
    // Use this for initialization
    void Start()
    {
		loadText.text = GameData.singleTon().GetRandomTips();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Static wrappers for the handheld activity indicator; the start call uses the small Android
    /// style.
    /// </summary>
    public static void StartActivityIndicator()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
    }
    public static void StopActivityIndicator()
    {
        Handheld.StopActivityIndicator();
    }
}
