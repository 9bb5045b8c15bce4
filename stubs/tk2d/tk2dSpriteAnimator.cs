// Stand-in for 2D Toolkit's sprite animator: named placeholder clips with a length; Play, IsPlaying
// and Stop. A clip that does not loop ends after its length in scaled time.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    private Dictionary<string, float> lengths = new Dictionary<string, float>();
    private HashSet<string> looping = new HashSet<string>();
    private string current;
    private float playedFor;

    /// <summary>Adds a placeholder clip (stand-in only).</summary>
    public void AddClip(string name, float length, bool loop)
    {
        lengths[name] = length;
        if (loop) looping.Add(name);
    }

    public void Play(string name)
    {
        if (!lengths.ContainsKey(name)) lengths[name] = 1f;
        if (current == name) return;
        current = name;
        playedFor = 0f;
    }

    public bool IsPlaying(string name) { return current == name; }

    public void Stop() { current = null; }

    void Update()
    {
        if (current == null || looping.Contains(current)) return;
        playedFor += Time.deltaTime;
        if (playedFor >= lengths[current]) current = null;
    }
}
