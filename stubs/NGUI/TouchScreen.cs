// Stand-in for the phone's touch screen (headless player): the typed commands, one a line.
//   screen                 the active UI objects: path, label text, [button], [slider v], input value
//   click NAME             taps the active object of that name (through UICamera's click path);
//                          NAME#N taps the N-th (from 1, in screen order) of the rows of that name
//   type NAME TEXT         sets the value of the input on (or under) the active object NAME
//   drag X1 Y1 X2 Y2       presses the mouse at X1 Y1 (screen pixels from the bottom-left), moves
//                          it to X2 Y2 over frames and releases it
//   quit                   Application.Quit
using System.Globalization;
using System.Text;
using UnityEngine;

public static class TouchScreen
{
    private const int DRAG_STEPS = 10;

    /// <summary>
    /// Runs one command line; returns the text to print.
    /// </summary>
    public static string Execute(string line)
    {
        string[] arrWords = line.Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
        string cmd = arrWords.Length > 0 ? arrWords[0] : "";
        if (cmd == "screen")
        {
            StringBuilder sb = new StringBuilder();
            foreach (Transform top in UICamera.UITops())
            {
                Describe(top, "", sb);
            }
            return sb.ToString();
        }
        if (cmd == "click" && arrWords.Length >= 2)
        {
            string name = line.Trim().Substring(5).Trim();
            GameObject go = name.Contains("#") ? Nth(name) : GameObject.Find(name);
            if (go == null)
            {
                return "no active object " + name;
            }
            UICamera.Tap(go);
            return "clicked " + name;
        }
        if (cmd == "type" && arrWords.Length >= 2)
        {
            GameObject go = GameObject.Find(arrWords[1]);
            UIInput input = go != null ? go.GetComponentInChildren<UIInput>() : null;
            if (input == null)
            {
                return "no active input " + arrWords[1];
            }
            input.value = arrWords.Length > 2 ? arrWords[2] : "";
            return "typed into " + arrWords[1];
        }
        if (cmd == "drag")
        {
            string[] arrArgs = line.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            float[] arrF = new float[4];
            for (int i = 0; i < 4; ++i)
            {
                if (arrArgs.Length != 5 || !float.TryParse(arrArgs[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out arrF[i]))
                {
                    return "usage: drag X1 Y1 X2 Y2";
                }
            }
            Drag(new Vector3(arrF[0], arrF[1]), new Vector3(arrF[2], arrF[3]));
            return "dragged";
        }
        if (cmd == "quit")
        {
            Application.Quit();
            return "";
        }
        return "commands: screen, click NAME, type NAME TEXT, drag X1 Y1 X2 Y2, quit";
    }

    private static GameObject Nth(string name)
    {
        int iHash = name.LastIndexOf('#');
        int n;
        if (!int.TryParse(name.Substring(iHash + 1), out n))
        {
            return null;
        }
        foreach (Transform top in UICamera.UITops())
        {
            foreach (Transform t in top.GetComponentsInChildren<Transform>())
            {
                if (t.name == name.Substring(0, iHash) && t.gameObject.activeInHierarchy && --n == 0)
                {
                    return t.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The mouse goes down at from, moves there in DRAG_STEPS frames and is released, a frame for
    /// each change (the engine's Input takes one change a frame).
    /// </summary>
    private static void Drag(Vector3 from, Vector3 to)
    {
        Input.SetMouse(from, true);
        EngineLoop.RunFrame();
        for (int i = 1; i <= DRAG_STEPS; ++i)
        {
            System.Threading.Thread.Sleep((int)(EngineLoop.FrameSeconds * 1000f));
            Input.SetMouse(Vector3.Lerp(from, to, (float)i / DRAG_STEPS), true);
            EngineLoop.RunFrame();
        }
        Input.SetMouse(to, false);
        EngineLoop.RunFrame();
    }

    private static void Describe(Transform t, string parentPath, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf)
        {
            return;
        }
        string path = parentPath.Length == 0 ? go.name : parentPath + "/" + go.name;
        sb.Append(path);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            sb.Append("  \"").Append(label.text).Append('"');
        }
        if (UICamera.Answers(go, "OnClick") && UICamera.Hittable(go))
        {
            sb.Append("  [button]");
        }
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null)
        {
            sb.Append("  [slider ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append(']');
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            sb.Append("  [input \"").Append(input.value).Append("\"]");
        }
        sb.Append('\n');
        for (int i = 0; i < t.childCount; ++i)
        {
            Describe(t.GetChild(i), path, sb);
        }
    }
}
