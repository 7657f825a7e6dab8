/*
 * Holds one scene name in a static field, shared across scenes and null until set.
 */
using UnityEngine;

public class CSceneData
{
    public static string sceneName = null;
}
