// Replacement for NGUI's widgets (UIRect, UIWidget, UIPanel, UITexture, UISprite, UILabel, UISlider):
// their values as plain state, what a renderer would read; layout is not computed. Input from NGUI's
// camera reaches scripts as the messages OnPress(bool), OnDragOver() and OnDragOut(), sent by the player.
// Not NGUI's code: only what the game's scripts call.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint (float relative) { this.relative = relative; }
		internal AnchorPoint Copy () { return (AnchorPoint)MemberwiseClone(); }
		public override string ToString () { return (target == null ? "" : target.name + " ") + relative.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + (absolute < 0 ? "" : "+") + absolute; }
	}

	public float alpha = 1;
	public AnchorPoint leftAnchor = new AnchorPoint(0), rightAnchor = new AnchorPoint(1), bottomAnchor = new AnchorPoint(0), topAnchor = new AnchorPoint(1);
}

public class UIWidget : UIRect
{
	public int width = 100, height = 100;

	public void SetAnchor (Transform t) {
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
	}
}

public class UIPanel : UIRect { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}
