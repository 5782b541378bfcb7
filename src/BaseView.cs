/*
 * Base for closable views: closeView raises closeEvent, clears GameData through cleanUp, then
 * destroys this GameObject.
 */
using UnityEngine;

public class BaseView : MonoBehaviour
{
    public event EventWithNoArgs closeEvent;

    public virtual void initView()
    { }

    public virtual void closeView()
    {
        if (closeEvent != null)
        {
            closeEvent();
        }
        GameData.singleTon().cleanUp();

        GameObject.Destroy(this.gameObject);
    }
}
