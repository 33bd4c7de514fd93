// Stand-in for the iTween animation asset: animation is a renderer's part, so nothing moves; it
// prints each animation it would play.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeInOutBack
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>The amount is in whole turns about each axis.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Debug.Log("iTween: rotate " + target.name + " by " + args["amount"]);

    public static void ShakeRotation(GameObject target, Vector3 amount, float time) => Debug.Log("iTween: shake " + target.name);
}

public static class iTweenExtensions
{
    public static void PunchScale(this GameObject target, Vector3 amount, float time, float delay) => Debug.Log("iTween: punch " + target.name);
}
