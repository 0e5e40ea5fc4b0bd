// Stand-in for the iTweenPath plug-in component: a named list of points for iTween's "path".
// GetPath and GetPathReversed look among the enabled ones; an unknown name gives null.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    internal static readonly List<iTweenPath> paths = new List<iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() => paths.Add(this);
    void OnDisable() => paths.Remove(this);

    public static Vector3[] GetPath(string requestedName) => paths.Find(p => p.pathName == requestedName)?.nodes.ToArray();

    public static Vector3[] GetPathReversed(string requestedName)
    {
        Vector3[] path = GetPath(requestedName);
        if (path != null) Array.Reverse(path);
        return path;
    }
}
