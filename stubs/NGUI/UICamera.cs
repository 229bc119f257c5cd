// Stand-in for NGUI (headless): UICamera, the event source. Each frame it reads the mouse (the
// engine's Input), finds the object under it among the UI roots (the top widget whose object answers
// OnClick/OnPress/OnDrag) and sends OnPress, OnDrag, OnDragOver and OnClick. Click, drag and
// drag-over go to the game's hooks when set (they re-send through Notify), else straight to Notify.
// Mouse positions are screen pixels from the bottom-left; the UI is one unit a pixel, centred on
// the screen. An object whose collider is disabled takes no touch, as NGUI never hits one.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    /// <summary>
    /// The mouse's touch: a live object, updated for as long as the game holds it.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
        public bool dragStarted;
    }

    public static VoidDelegate onClick;
    public static VectorDelegate onDrag;
    public static ObjectDelegate onDragOver;

    public static MouseOrTouch currentTouch = new MouseOrTouch();

    /// <summary>
    /// Movement (pixels) after which a press becomes a drag and no longer clicks.
    /// </summary>
    private const float DRAG_THRESHOLD = 5f;

    internal static readonly List<UIRoot> s_lstRoots = new List<UIRoot>();

    /// <summary>
    /// The headless screen in pixels: portrait, 1080 wide as the scrolling notice assumes (it runs
    /// from x 540 to -540).
    /// </summary>
    internal static readonly Vector2 screenSize = new Vector2(1080f, 1920f);

    /// <summary>
    /// Calls funcName on every script of go (one argument, obj, when the method takes one).
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null)
        {
            go.SendMessage(funcName, obj);
        }
    }

    void Update()
    {
        MouseOrTouch touch = currentTouch;
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touch.pos = pos;
            touch.delta = Vector2.zero;
            touch.totalDelta = Vector2.zero;
            touch.dragStarted = false;
            touch.pressed = touch.current = Raycast(pos);
            Notify(touch.pressed, "OnPress", true);
        }
        else if (Input.GetMouseButton(0) && touch.pressed != null)
        {
            touch.delta = pos - touch.pos;
            touch.pos = pos;
            touch.totalDelta += touch.delta;
            if (touch.delta.x != 0f || touch.delta.y != 0f)
            {
                touch.dragStarted = touch.dragStarted || touch.totalDelta.magnitude > DRAG_THRESHOLD;
                if (touch.dragStarted)
                {
                    GameObject over = Raycast(pos);
                    if (over != null && over != touch.current)
                    {
                        DragOver(over, touch.pressed);
                    }
                    touch.current = over;
                    Drag(touch.pressed, touch.delta);
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && touch.pressed != null)
        {
            GameObject pressed = touch.pressed;
            touch.pressed = null;
            Notify(pressed, "OnPress", false);
            if (touch.dragStarted)
            {
                Notify(pressed, "OnDragEnd", null);
            }
            if (!touch.dragStarted && Raycast(pos) == pressed)
            {
                Click(pressed);
            }
        }
    }

    /// <summary>
    /// A tap on go: press, release and click, as a touch that did not move.
    /// </summary>
    internal static void Tap(GameObject go)
    {
        if (!Hittable(go))
        {
            return;
        }
        currentTouch.delta = Vector2.zero;
        currentTouch.totalDelta = Vector2.zero;
        currentTouch.dragStarted = false;
        currentTouch.pressed = currentTouch.current = go;
        Notify(go, "OnPress", true);
        currentTouch.pressed = null;
        Notify(go, "OnPress", false);
        Click(go);
    }

    private static void Click(GameObject go)
    {
        if (onClick != null)
        {
            onClick(go);
        }
        else
        {
            Notify(go, "OnClick", null);
        }
    }

    private static void Drag(GameObject go, Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(go, delta);
        }
        else
        {
            Notify(go, "OnDrag", delta);
        }
    }

    private static void DragOver(GameObject go, GameObject dragged)
    {
        if (onDragOver != null)
        {
            onDragOver(go, dragged);
        }
        else
        {
            Notify(go, "OnDragOver", dragged);
        }
    }

    /// <summary>
    /// The active objects of the UI: the trees of the UI roots, or of "UI Root" when none is known.
    /// </summary>
    internal static List<Transform> UITops()
    {
        List<Transform> lst = new List<Transform>();
        foreach (UIRoot root in s_lstRoots)
        {
            if (root != null && root.gameObject.activeInHierarchy)
            {
                lst.Add(root.transform);
            }
        }
        GameObject go = lst.Count == 0 ? GameObject.Find("UI Root") : null;
        if (go != null)
        {
            lst.Add(go.transform);
        }
        return lst;
    }

    /// <summary>
    /// Whether a script of go has a method of that name (what Notify would reach).
    /// </summary>
    internal static bool Answers(GameObject go, string funcName)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            for (System.Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.GetMethod(funcName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Whether a touch can reach go: NGUI never hits a disabled collider.
    /// </summary>
    internal static bool Hittable(GameObject go)
    {
        Collider2D coll = go.GetComponent<Collider2D>();
        return coll == null || coll.enabled;
    }

    /// <summary>
    /// The object under the screen point: of the active objects that answer a touch and whose
    /// widgets cover the point, the one with the highest panel depth, then widget depth, then the
    /// last in the tree.
    /// </summary>
    private static GameObject Raycast(Vector2 screenPos)
    {
        Vector2 size = screenSize;
        Vector3 p = new Vector3(screenPos.x - size.x * 0.5f, screenPos.y - size.y * 0.5f);
        GameObject best = null;
        long bestScore = long.MinValue;
        foreach (Transform top in UITops())
        {
            foreach (Transform t in top.GetComponentsInChildren<Transform>())
            {
                GameObject go = t.gameObject;
                if (!Answers(go, "OnClick") && !Answers(go, "OnPress") && !Answers(go, "OnDrag") || !Hittable(go))
                {
                    continue;
                }
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
                Vector3 min = NGUIMath.ToSpace(t, top, b.min);
                Vector3 max = NGUIMath.ToSpace(t, top, b.max);
                if (b.size.x <= 0f || p.x < min.x || p.x > max.x || p.y < min.y || p.y > max.y)
                {
                    continue;
                }
                UIPanel panel = null;
                for (Transform up = t; up != null && panel == null; up = up.parent)
                {
                    panel = up.GetComponent<UIPanel>();
                }
                int widgetDepth = int.MinValue;
                foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
                {
                    widgetDepth = Mathf.Max(widgetDepth, w.depth);
                }
                long score = (panel != null ? panel.depth : 0) * 100000L + widgetDepth;
                if (score >= bestScore)
                {
                    best = go;
                    bestScore = score;
                }
            }
        }
        return best;
    }
}
