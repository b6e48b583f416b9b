/*
 * A plain stand-in for the iTween animation library, not iTween itself. Each tween is a component
 * that it adds to the moved object and that the engine stand-in's Update steps, frame by frame, in
 * a straight line; an ease type is accepted and changes nothing. Keys are read whatever their case.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

    private Hashtable args;
    private string kind;
    private float elapsed, done;
    private bool begun;
    private Vector3 amount, offset;
    private Quaternion rest;

    public static Hashtable Hash(params object[] args) {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // By x, y and z in world space; a missing one is 0.
    public static void MoveBy(GameObject target, Hashtable args) {
        Launch(target, args, "MoveBy");
    }

    // To x, y and z in world space; a missing one stays.
    public static void MoveTo(GameObject target, Hashtable args) {
        Launch(target, args, "MoveTo");
    }

    // Jitters the position by up to x, y and z for the time, then puts it back.
    public static void ShakePosition(GameObject target, Hashtable args) {
        Launch(target, args, "ShakePosition");
    }

    // Jitters the rotation by up to x, y and z degrees for the time, then puts it back.
    public static void ShakeRotation(GameObject target, Hashtable args) {
        Launch(target, args, "ShakeRotation");
    }

    private static void Launch(GameObject target, Hashtable args, string kind) {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.kind = kind;
    }

    private float Get(string key, float otherwise) {
        foreach (DictionaryEntry e in args) {
            if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) {
                return Convert.ToSingle(e.Value);
            }
        }
        return otherwise;
    }

    void Update() {
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0), time = Get("time", 1);
        if (elapsed < delay) {
            return;
        }
        Vector3 p = transform.position;
        if (!begun) {
            begun = true;
            rest = transform.rotation;
            amount = kind == "MoveTo"
                ? new Vector3(Get("x", p.x) - p.x, Get("y", p.y) - p.y, Get("z", p.z) - p.z)
                : new Vector3(Get("x", 0), Get("y", 0), Get("z", 0));
        }
        float now = Math.Min((elapsed - delay) / time, 1);
        if (kind.StartsWith("Move")) {
            float step = now - done;
            transform.position = p + new Vector3(amount.x * step, amount.y * step, amount.z * step);
        } else {
            Vector3 jitter = now < 1 ? new Vector3(Jitter(amount.x), Jitter(amount.y), Jitter(amount.z)) : new Vector3(0, 0, 0);
            if (kind == "ShakePosition") {
                transform.position = p - offset + jitter;
            } else {
                transform.rotation = rest * Quaternion.Euler(jitter);
            }
            offset = jitter;
        }
        done = now;
        if (now >= 1) {
            Destroy(this);
        }
    }

    private static float Jitter(float most) {
        return UnityEngine.Random.Range(-most, most);
    }
}
