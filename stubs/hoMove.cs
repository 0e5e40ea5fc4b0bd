// Stand-in for the hoMove path-walker plug-in: moves its object from waypoint to waypoint at
// speed units a second (scaled time), facing where it goes, and starts again at the first after
// the last. StartMove starts from the first waypoint, Stop halts and rewinds, Pause halts where it
// is and Resume goes on. iMove stands in for the plug-in's other mover; only its enabled flag is
// used.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Vector3[] waypoints = new Vector3[0];
    public float speed = 5;

    int next;
    bool moving;

    public void StartMove()
    {
        next = 0;
        moving = true;
    }

    public void Stop()
    {
        moving = false;
        next = 0;
    }

    public void Pause() => moving = false;
    public void Resume() => moving = true;

    void Update()
    {
        if (!moving || waypoints.Length == 0) return;
        Vector3 way = waypoints[next] - transform.position;
        float step = speed * Time.deltaTime;
        if (way.magnitude <= step)
        {
            transform.position = waypoints[next];
            next = (next + 1) % waypoints.Length;
            return;
        }
        transform.rotation = Quaternion.LookRotation(way);
        transform.position += way.normalized * step;
    }
}

public class iMove : MonoBehaviour { }
