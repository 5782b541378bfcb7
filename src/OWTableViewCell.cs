/*
 * Base class for table cells. OWTableView.reloadData sets each cell's index and owning table, and
 * subclasses set the selection flag that Selected exposes.
 */
using UnityEngine;

public class OWTableViewCell : MonoBehaviour {
	
	
	protected int mIndex;

	protected bool _selected;
	
	public bool Selected {
		get {
			return this._selected;
		}
	}
	
	protected OWTableView targetTable;
	
	public int index {
		get {
			return this.mIndex;
		}
		set {
			this.mIndex = value;
		}
	}
	
	public void setTargetTable(OWTableView table)
	{
		this.targetTable = table;
	}
	
}
