/*
 * OnGo ignores its type argument, forwards to the guide's current function and destroys this view.
 */
using UnityEngine;

public class TipNewFunctionView : BaseView 
{
    #region Main_Method
    private void OnGo(string type)
    {
        GuideMananger.Instance.GoCurrentFunction();
        GameObject.Destroy(this.gameObject);
    }
    #endregion
}
