// Stand-in for NGUI (headless): the widgets. They hold what the game sets (text, sprite, colour,
// size, depth); nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public Transform cachedTransform
    {
        get { return transform; }
    }
}

public class UIWidget : UIRect
{
    public int width = 100;
    public int height = 100;
    public int depth;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public bool applyGradient;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public Vector4 border;
}
