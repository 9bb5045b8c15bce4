// Stand-in for 2D Toolkit's sprites and texts: tk2dBaseSprite/tk2dSprite (spriteId, SetSprite records
// the name, color), tk2dClippedSprite.ClipRect, tk2dTextMesh (text, color, Commit) and tk2dUIMask.size.
// Nothing is drawn; the values are kept for the scripts and the host's screen print.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public int spriteId;
    public string spriteName = "";
    public Color color = Color.white;

    public void SetSprite(string spriteName)
    {
        this.spriteName = spriteName;
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    public void Commit() { }
}

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = new Vector2(1f, 1f);
}
