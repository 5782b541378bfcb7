/*
 * Shows a scrollable NGUI table whose cells come from an OWTableViewDelegate. reloadData destroys
 * the old cells, builds new ones through the delegate, resets the scroll and clip area, and
 * requests a reposition. A scroll value set for after a reload waits in scrollValue until
 * OnReposition applies it. Scroll bar changes and drag ends are forwarded to onScrollValue and
 * ScrollFinish.
 */
using UnityEngine;
using System.Collections.Generic;


public delegate void OnScrollFinish(UIDraggablePanel p);
public delegate void OnScrollBarValueChange(float pValue);
public delegate void OnDataLoadFinish();

public class OWTableView : MonoBehaviour
{
	
	public event OnScrollBarValueChange onScrollValue;

	public event OnDataLoadFinish onDataLoadFinish;
	
	public OnScrollFinish ScrollFinish;
	
	public float tableWidth;

	public float tableHeight;
	
	public  UITable table;
	
	public Transform dragBackTrans;
	
	public  UIDraggablePanel dragPanel;
	
	private  UIScrollBar _scrollBar;	
	
	public UIPanel tablePanel;
	
	private OWTableViewDelegate tvDelegate;
	
	private List<OWTableViewCell> tvCells;
	
	/// <summary>
	/// -1 means nothing is pending; OnReposition applies only values above zero.
	/// </summary>
	private float scrollValue = - 1;

	
	void Awake()
	{
		
		tvCells = new List<OWTableViewCell>();
		
		if (this._scrollBar == null)
		{
			_scrollBar = this.GetComponentInChildren<UIScrollBar>();
		}
		
		if (_scrollBar != null)
		{
			_scrollBar.onChange = scrollBarChange;
		}
	}
	
	void Start ()
	{
		if(tablePanel != null)
		{
		// The clip range is centre and size, so a 400 by 300 table gets centre (200, -150), with
		// its top-left at the panel origin.
		tablePanel.clipRange = new Vector4(tableWidth/2, -tableHeight/2, tableWidth, tableHeight);
		tablePanel.transform.localPosition = new Vector3(0, 0, tablePanel.transform.localPosition.z);
		}
		
		table.onReposition = OnReposition;
		dragPanel.onDragFinished = OnScrollFinishCallback;
		
	}
    void scrollBarChange(UIScrollBar sb)
	{
		
			if (onScrollValue != null)
			{onScrollValue(sb.scrollValue); }
		
	}
	
	
	
	void OnScrollFinishCallback () {
		
	if (ScrollFinish != null) { ScrollFinish(dragPanel); }	
		
	}
	
	public void stopRolling()
	{
		tablePanel.GetComponent<UIDraggablePanel>().Press(true);
		
	}
	
	public void setDelegate(OWTableViewDelegate del)
	{
		tvDelegate = del;
	}
	
	public void enableDrag(bool pEnable)
	{
		dragPanel.enabled = pEnable;
	}
		
	public void reloadData()
	{
		
		if (tvDelegate == null)
		{
			
			Debug.LogError("TableView delegate has not been set yet!!!!");
			return;
		}
		
		if (tvCells != null && tvCells.Count > 0)
		{
			
			foreach (OWTableViewCell element in tvCells)
			{
				if(element == null)
				{
					continue;
				}
				GameObject obj = element.gameObject;
				if (obj != null)
				{
					  // Destroy takes effect at frame end, so the old cells still exist while the
					  // new ones are built.
					  Destroy(obj);
				}

			}
		}
		if(tvCells != null)
		{
		tvCells.Clear();
		}
		// The count is requested again on every pass.
		for (int i = 0; i < tvDelegate.numberOfCellInTableView(table); ++i)
		{
			OWTableViewCell cell = tvDelegate.configCellAtIndex(table, i);
			cell.index = i;
			cell.setTargetTable(this);
			tvCells.Add(cell);
		}
		
		if (this.dragBackTrans != null)
		{
			this.dragBackTrans.localScale = new Vector3( this.tableWidth, this.tableHeight, 1.0f);
		}
		
		if (this.dragPanel != null)
		{
			this.dragPanel.SetDragAmount(0, 0, true);
		}
		
		if (this.tablePanel != null)
		{
			tablePanel.transform.localPosition = new Vector3(0, 0, tablePanel.transform.localPosition.z);
			this.tablePanel.clipRange = new Vector4(this.tableWidth/2, -this.tableHeight/2, this.tableWidth, this.tableHeight );
		}
		
		if(onDataLoadFinish != null)
		{
			onDataLoadFinish();
		}
		Debugger.print ("data load finished!!!!!!");
		// This is set last so that OnReposition, which applies any pending scroll, runs after the
		// new cells exist.
		this.table.repositionNow = true;
	}
	
	public void setScroll(float val, bool afterReload = false)
	{
		if (this._scrollBar == null)
		{
			_scrollBar = this.GetComponentInChildren<UIScrollBar>();
		}
		if (_scrollBar != null)
		{
			// With afterReload the value waits for OnReposition; otherwise it applies now and any
			// pending value is dropped.
			if (afterReload)
			{
				scrollValue = val;
			}
			else
			{ 
			_scrollBar.scrollValue = val;
				Debugger.print ("scrollValue!!!!:::1111::: " + val);
			scrollValue = -1;
			}
		}
	}
	
	public List<OWTableViewCell> getCells()
	{
		return tvCells;
	}
	
	void OnReposition()
	{
		Debugger.print ("scrollValue!!!!::=========" + scrollValue);
		if(scrollValue > 0)
		{
			
			Debugger.print ("scrollValue!!!!:::1111" + scrollValue);
			_scrollBar.scrollValue = scrollValue; 
			scrollValue = -1;
		}
	}
}
