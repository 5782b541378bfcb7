/*
 * Confirmation popup that shows a message with optional button captions. On confirm it raises
 * sureEvent, then closes itself.
 */
using UnityEngine;

public class TipChooseView : BaseView
{
    public event EventWithNoArgs sureEvent;
    
    public UILabel labelMessage;
    public UILabel labelSure;
    public UILabel labelCancel;

    public void initTipChooseView(string pMessage, string pSureStr = "", string pCancelStr = "")
    {
        transform.localPosition = new Vector3(0, 0, -3000);

        labelMessage.text = pMessage;

        // An empty caption leaves the label's existing text unchanged.
        if (pSureStr.Length > 0)
        {
            labelSure.text = pSureStr;
        }

        if (pCancelStr.Length > 0)
        {
            labelCancel.text = pCancelStr;
        }
    }
    
    private void sure()
    {
        if (sureEvent != null)
        {
            sureEvent();
        }
        
        // The view closes after the handlers run, whether or not any are attached.
        closeView();
    }
}
