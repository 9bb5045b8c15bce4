// Stand-in for the iTween plug-in, written from the sources' calls: MoveTo, MoveAdd, MoveBy, ScaleTo,
// FadeTo, ColorTo, ValueTo, ShakePosition, Stop, Count, Init and Hash. Each tween is a component on the
// tweened object that runs over simulated time with linear easing and ends on the exact value. A new
// tween of the same kind on an object replaces the running one; an identical request while one runs
// is ignored. Callbacks (onstart, onupdate, oncomplete) go to their target, by default the object.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad, easeInCubic, easeOutCubic, linear, easeInBack, easeOutBack, easeInOutBack
    }

    private string kind;
    private string method;
    private Hashtable args;
    private float duration;
    private float delay;
    private float elapsed;
    private bool begun;
    internal bool finished;
    private bool local;
    private Vector3 from;
    private Vector3 to;
    private Color fromColor;
    private Color toColor;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Init does nothing in this stub, whereas iTween's Init sets up the object so that its first
    /// tween starts without a hiccup.
    /// </summary>
    public static void Init(GameObject target) { }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "MoveTo", args); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "move", "MoveAdd", args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", "MoveBy", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "ScaleTo", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", "FadeTo", args); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", "ColorTo", args); }
    public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", "ValueTo", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", "ShakePosition", args); }

    public static void Stop(GameObject target) { Stop(target, false); }

    public static void Stop(GameObject target, bool includechildren)
    {
        foreach (iTween t in includechildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents()) {
            t.finished = true;
            Destroy(t);
        }
    }

    public static int Count(GameObject target) { return target.GetComponents().Length; }

    private static void Launch(GameObject target, string kind, string method, Hashtable args)
    {
        foreach (iTween running in target.GetComponents()) {
            if (running.kind != kind) continue;
            if (running.method == method && Same(running.args, args)) return;
            running.finished = true;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.method = method;
        tween.args = args;
        tween.delay = args.Contains("delay") ? ToFloat(args["delay"]) : 0f;
        tween.local = args.Contains("islocal") && (bool)args["islocal"];
    }

    private static bool Same(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in a) {
            if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
        }
        return true;
    }

    private static float ToFloat(object o) { return System.Convert.ToSingle(o); }

    private float Step { get { return args.Contains("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime; } }

    void Update()
    {
        if (finished) return;
        float dt = Step;
        if (!begun) {
            if (delay > 0f) { delay -= dt; return; }
            Begin();
            dt = 0f;
        }
        elapsed += dt;
        float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(t);
        if (t >= 1f) {
            finished = true;
            Destroy(this);
            Callback("oncomplete", null);
        }
    }

    private void Begin()
    {
        begun = true;
        Transform tr = transform;
        if (kind == "move" || kind == "shake") {
            from = local ? tr.localPosition : tr.position;
            to = from;
            if (method == "MoveTo") {
                if (args.Contains("position")) to = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
                if (args.Contains("x")) to.x = ToFloat(args["x"]);
                if (args.Contains("y")) to.y = ToFloat(args["y"]);
                if (args.Contains("z")) to.z = ToFloat(args["z"]);
            }
            else if (method != "ShakePosition") {
                Vector3 amount = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
                if (args.Contains("x")) amount.x = ToFloat(args["x"]);
                if (args.Contains("y")) amount.y = ToFloat(args["y"]);
                if (args.Contains("z")) amount.z = ToFloat(args["z"]);
                to = from + (local ? amount : tr.TransformDirection(amount));
            }
        }
        else if (kind == "scale") {
            from = tr.localScale;
            to = args.Contains("scale") ? (args["scale"] is Transform ? ((Transform)args["scale"]).localScale : (Vector3)args["scale"]) : from;
            if (args.Contains("x")) to.x = ToFloat(args["x"]);
            // A "z" argument is ignored for scale here, while iTween's ScaleTo also accepts z.
            if (args.Contains("y")) to.y = ToFloat(args["y"]);
        }
        else if (kind == "color") {
            fromColor = CurrentColor();
            toColor = args.Contains("color") ? (Color)args["color"] : fromColor;
            if (args.Contains("alpha")) toColor.a = ToFloat(args["alpha"]);
        }
        else if (kind == "value") {
            // Only numeric from and to values work here, since ToFloat converts them with
            // Convert.ToSingle; iTween's ValueTo also tweens Vector2, Vector3, Color and Rect
            // values.
            from = new Vector3(ToFloat(args["from"]), 0f, 0f);
            to = new Vector3(ToFloat(args["to"]), 0f, 0f);
        }
        duration = args.Contains("time") ? ToFloat(args["time"]) : 1f;
        if (!args.Contains("time") && args.Contains("speed")) {
            float distance = (to - from).magnitude;
            duration = distance / ToFloat(args["speed"]);
        }
        Callback("onstart", null);
    }

    private void Apply(float t)
    {
        if (kind == "move") {
            Vector3 p = from + (to - from) * t;
            if (local) transform.localPosition = p;
            else transform.position = p;
        }
        else if (kind == "shake") {
            Vector3 amount = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
            if (args.Contains("x")) amount.x = ToFloat(args["x"]);
            if (args.Contains("y")) amount.y = ToFloat(args["y"]);
            // This shake ignores a "z" amount and offsets by the full random range until the end,
            // while iTween's ShakePosition also accepts z and shakes by an amount that diminishes
            // over time.
            Vector3 offset = t >= 1f ? Vector3.zero : new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), 0f);
            if (local) transform.localPosition = from + offset;
            else transform.position = from + offset;
        }
        else if (kind == "scale") {
            transform.localScale = from + (to - from) * t;
        }
        else if (kind == "color") {
            SetColor(new Color(
                fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t,
                fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t));
        }
        else if (kind == "value") {
            Callback("onupdate", from.x + (to.x - from.x) * t);
        }
    }

    private Color CurrentColor()
    {
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) return sprite.color;
        tk2dTextMesh text = GetComponent<tk2dTextMesh>();
        if (text != null) return text.color;
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null) return sr.color;
        Renderer r = GetComponent<Renderer>();
        return r != null ? r.material.color : Color.white;
    }

    private void SetColor(Color c)
    {
        // Colors always reach every child sprite, text and renderer here, whereas iTween's ColorTo
        // and FadeTo take an includechildren argument, which this stub ignores.
        foreach (tk2dBaseSprite s in GetComponentsInChildren<tk2dBaseSprite>(true)) s.color = c;
        foreach (tk2dTextMesh m in GetComponentsInChildren<tk2dTextMesh>(true)) m.color = c;
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
            SpriteRenderer sr = r as SpriteRenderer;
            if (sr != null) sr.color = c;
            else r.material.color = c;
        }
    }

    private void Callback(string name, object value)
    {
        if (!args.Contains(name)) return;
        GameObject target = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
        object param = args.Contains(name + "params") ? args[name + "params"] : value;
        if (target != null) target.SendMessage((string)args[name], param);
    }
}

static class iTweenObjects
{
    public static iTween[] GetComponents(this GameObject go)
    {
        List<iTween> list = new List<iTween>();
        foreach (iTween t in go.GetComponentsInChildren<iTween>(true)) {
            if (t.gameObject == go && !t.finished) list.Add(t);
        }
        return list.ToArray();
    }
}
