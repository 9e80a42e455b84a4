using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the one engine's scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene and runs lines of its input through the example's own code.
/// </summary>
static class Scene
{
    public static string Run(params string[] lines)
    {
        Example.Build();
        return Then(lines);
    }

    public static string Then(params string[] lines)
    {
        string output = null;
        foreach (string line in lines) output = Example.Run(line);
        return output;
    }

    public static GameObject Find(string path) => GameObject.Find(path);

    public static Vector3 PlayerPosition => Find("Player").transform.position;

    public static UpdateMyAnimation Flags => Find("Player").GetComponent<UpdateMyAnimation>();

    public static bool Playing(string child, string clip) => Find("Player/" + child).GetComponent<Animation>().IsPlaying(clip);

    public static float Alpha(string text) => GUI.drawn.Last(d => d.text == text).alpha;
}
