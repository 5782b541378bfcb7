/*
 * Sets the object's position from text expressions evaluated by UILayoutTools.FormatPixel, rebuilt
 * on each OnUpdate.
 */
using UnityEngine;
using System.Collections;

public class UILayout2DAutoPostion : UILayout2D
{
	public string DefaultXPos;
	public string DefaultYPos;
	
	public string[] OtherPos;
	Hashtable Postions=new Hashtable();
	void InitPostions()
	{
		Postions.Clear();
		Postions[UILayoutTools.ScreenKey]=new Vector2(UILayoutTools.FormatPixel(this.DefaultXPos),UILayoutTools.FormatPixel(this.DefaultYPos));
		// OtherPos is read in triples of key, x expression and y expression; a trailing incomplete
		// triple is ignored.
		for(int i=0;i<OtherPos.Length/3;i++)
		{
			Postions[OtherPos[i*3]]=new Vector2(UILayoutTools.FormatPixel(OtherPos[i*3+1]),UILayoutTools.FormatPixel(OtherPos[i*3+2]));
		}
	}
	protected override void OnUpdate ()
	{
		InitPostions();
		// Only the ScreenKey entry is read, so a triple whose key matches it, such as '1920*1080',
		// overrides the defaults.
		this.xPos=((Vector2)Postions[UILayoutTools.ScreenKey]).x;
		this.yPos=((Vector2)Postions[UILayoutTools.ScreenKey]).y;
	}

	
}
