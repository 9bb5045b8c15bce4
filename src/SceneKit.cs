using UnityEngine;

/// <summary>
/// Small makers for the start code: objects, buttons, texts, sprites and placeholder clips, the way
/// the scene's objects were set up in the editor.
/// </summary>
public static class SceneKit
{
    /// <summary>The layer of the UI, which the project's physics settings keep apart from the play objects.</summary>
    public const int UILayer = 5;

    public static GameObject Obj(string name, Transform parent)
    {
        return Obj(name, parent, 0f, 0f);
    }

    public static GameObject Obj(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A tk2d button: a sprite with a box collider and a tk2dUIItem sending its click to target.
    /// </summary>
    public static tk2dUIItem Button(string name, Transform parent, GameObject target, string click)
    {
        return Button(name, parent, target, click, null, null);
    }

    public static tk2dUIItem Button(string name, Transform parent, GameObject target, string click, string down, string up)
    {
        GameObject go = Obj(name, parent);
        go.layer = UILayer;
        go.AddComponent<tk2dSprite>();
        go.AddComponent<BoxCollider>();
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = click ?? "";
        item.SendMessageOnDownMethodName = down ?? "";
        item.SendMessageOnUpMethodName = up ?? "";
        return item;
    }

    public static tk2dTextMesh Text(string name, Transform parent, string text)
    {
        tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
        mesh.text = text;
        return mesh;
    }

    public static tk2dSprite Sprite(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<tk2dSprite>();
    }

    /// <summary>A sprite showing the named image, such as a mark that a script turns on or off.</summary>
    public static tk2dSprite Sprite(string name, Transform parent, string spriteName)
    {
        tk2dSprite sprite = Sprite(name, parent);
        sprite.SetSprite(spriteName);
        return sprite;
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip(name, 1f);
    }

    public static ParticleSystem Effect(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Renderer>();
        ParticleSystem effect = go.AddComponent<ParticleSystem>();
        effect.playOnAwake = false;
        return effect;
    }

    /// <summary>
    /// Placeholder animation clips, given as name and length pairs; the first is the default clip.
    /// </summary>
    public static Animation Anim(GameObject go, bool playAutomatically, params object[] clips)
    {
        Animation anim = go.AddComponent<Animation>();
        anim.playAutomatically = playAutomatically;
        for (int i = 0; i + 1 < clips.Length; i += 2) {
            anim.AddClip(new AnimationClip((string)clips[i], System.Convert.ToSingle(clips[i + 1])), (string)clips[i]);
        }
        return anim;
    }

    /// <summary>
    /// A hazard the hero dies on (tag touch_die).
    /// </summary>
    public static GameObject Hazard(string name, Transform parent, float x, float y)
    {
        GameObject go = Obj(name, parent, x, y);
        go.tag = "touch_die";
        go.AddComponent<tk2dSprite>();
        return go;
    }

    /// <summary>
    /// A prop the hero takes by flying into it (tag prop): a sprite with a renderer and a trigger.
    /// </summary>
    public static GameObject Prop(string name, Transform parent, float x, float y, float height)
    {
        GameObject go = Sprite(name, parent).gameObject;
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.tag = "prop";
        go.AddComponent<Renderer>();
        Box(go, 0.4f, height, true);
        return go;
    }

    /// <summary>
    /// The two side walls that turn the hero (tag touch_turn), at -x and x.
    /// </summary>
    public static void Walls(Transform parent, float x, float height)
    {
        foreach (float wallX in new float[] { -x, x }) {
            GameObject wall = Obj("Wall", parent, wallX, 0f);
            wall.tag = "touch_turn";
            Box(wall, 0.4f, height, true);
        }
    }

    public static BoxCollider Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 2f);
        box.isTrigger = trigger;
        return box;
    }
}
