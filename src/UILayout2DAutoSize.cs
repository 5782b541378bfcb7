/*
 * Sets the object's scale from text expressions evaluated by UILayoutTools.FormatPixel, rebuilt on
 * each OnUpdate.
 */
using UnityEngine;
using System.Collections;
public class UILayout2DAutoSize : UILayout2D
{
	public string DefaultWidth;
	public string DefaultHeight;
	
	public string[] OtherSizes;
	Hashtable Sizes=new Hashtable();
	void Init()
	{
		Sizes.Clear();
		Sizes[UILayoutTools.ScreenKey]=new Vector2(UILayoutTools.FormatPixel(this.DefaultWidth),UILayoutTools.FormatPixel(this.DefaultHeight));
		// OtherSizes is read in triples of key, width expression and height expression; a trailing
		// incomplete triple is ignored.
		for(int i=0;i<OtherSizes.Length/3;i++)
		{
			Sizes[OtherSizes[i*3]]=new Vector2(UILayoutTools.FormatPixel(OtherSizes[i*3+1]),UILayoutTools.FormatPixel(OtherSizes[i*3+2]));
		}
	}
	protected override void OnUpdate ()
	{
		Init();
		// Only the ScreenKey entry is read, so a triple whose key matches it, such as '1920*1080',
		// overrides the defaults.
		this.width=((Vector2)Sizes[UILayoutTools.ScreenKey]).x;
		this.height=((Vector2)Sizes[UILayoutTools.ScreenKey]).y;
	}

	
}
