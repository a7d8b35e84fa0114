// Stand-in for the iTween animation library: moves an object to a position over a time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 start;
    Vector3 target;
    float time;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.start = target.transform.position;
        // Keys other than position and time are ignored, so motion is linear, unlike iTween's
        // default eased curve.
        tween.target = (Vector3)args["position"];
        tween.time = args.ContainsKey("time") ? (float)args["time"] : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(start, target, time > 0f ? elapsed / time : 1f);
        if (elapsed >= time)
        {
            Destroy(this);
        }
    }
}
