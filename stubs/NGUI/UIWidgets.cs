// Stand-in for NGUI 2.x widgets and panels: UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIAnchor, UIScrollView, UIInput, IgnoreTimeScale (values kept, nothing drawn).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	Material mMaterial;

	public Color color { get; set; } = Color.white;

	public Material material
	{
		// A widget with no material gets a new blank one here, where NGUI's base widget gives
		// null.
		get { if (mMaterial == null) { mMaterial = new Material(); } return mMaterial; }
		set { mMaterial = value; }
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text { get; set; } = "";
	public Color effectColor { get; set; } = Color.black;
	public Effect effectStyle { get; set; } = Effect.None;
	public bool supportEncoding { get; set; } = true;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
	public UIAtlas atlas { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }
}

public class UIAnchor : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
	public string text { get; set; } = "";
}
