/*
 * Stand-in for the iTween tweening package: MoveTo along the nodes of a path at a given speed, then
 * the oncomplete message sent to oncompletetarget with oncompleteparams; Stop, Pause and Resume of
 * every tween; Hash; EaseType (all easings move linearly here). Written from the scripts' calls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// iTween's own EaseType has many more values, such as easeInCubic and easeOutBounce; this stub
    /// offers only these five.
    /// </summary>
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, spring }

    private static readonly List<iTween> tweens = new List<iTween>();

    private Vector3[] path;
    private float speed;
    private int node;
    private bool paused;
    private string oncomplete;
    private GameObject oncompletetarget;
    private object oncompleteparams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])args["path"];
        tween.speed = System.Convert.ToSingle(args["speed"]);
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        tween.oncompleteparams = args["oncompleteparams"];
        tween.node = 0;
        if (tween.path != null && tween.path.Length > 0)
            target.transform.position = tween.path[0];
        tweens.Add(tween);
    }

    public static void Stop()
    {
        foreach (iTween tween in tweens.ToList())
            Finish(tween);
    }

    public static void Pause() { foreach (iTween tween in tweens) tween.paused = true; }
    public static void Resume() { foreach (iTween tween in tweens) tween.paused = false; }

    private static void Finish(iTween tween)
    {
        tweens.Remove(tween);
        Destroy(tween);
    }

    void Update()
    {
        if (paused || path == null) return;
        float left = speed * Time.deltaTime;
        while (left > 0 && node < path.Length)
        {
            Vector3 at = transform.position, to = path[node];
            float d = (to - at).magnitude;
            if (d > left)
            {
                transform.position = at + (to - at) * (left / d);
                return;
            }
            transform.position = to;
            left -= d;
            node++;
        }
        if (node >= path.Length)
        {
            Finish(this);
            if (oncomplete != null && oncompletetarget != null)
                oncompletetarget.SendMessage(oncomplete, oncompleteparams);
        }
    }

    void OnDestroy() { tweens.Remove(this); }
}

/// <summary>Stand-in for iTween's path component: named nodes, registered in paths when enabled.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();
    public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    void OnEnable()
    {
        paths[pathName] = this;
    }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath found;
        return paths.TryGetValue(requestedName, out found) ? found.nodes.ToArray() : null;
    }
}
