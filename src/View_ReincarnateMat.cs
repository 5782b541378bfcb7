/*
 * One material slot: it shows owned over needed, yellow with no mask when there is enough and red
 * with the mask when short, and check raises its inspector-set index.
 */
using UnityEngine;

public class View_ReincarnateMat : MonoBehaviour {
	public int index;
	public GameObject matMask;
	public UISprite spriteMatIcon;
	public UILabel labelMatName;
	public UILabel labelMatCount;

	public event EventWithInt checkEvent;

	public void initView_ReincarnateMat()
	{
		
	}

	public void setCount(int pOwnCount, int pNeedCount)
	{
		labelMatCount.text = pOwnCount + "/" + pNeedCount;
		labelMatCount.color = pOwnCount >= pNeedCount ? Color.yellow : Color.red;
		matMask.SetActive(pOwnCount < pNeedCount);
	}

	private void check()
	{
		if (checkEvent != null)
		{
			checkEvent(index);
		}
	}
}
