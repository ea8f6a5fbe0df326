// Stand-in for NGUI's widgets: the values the game writes, for the example to read; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}
