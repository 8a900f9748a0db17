// Stands in for the Unity engine's player loop and 2D physics: one call to Frame plays one frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    private static readonly HashSet<Behaviour> awoken = new();
    private static readonly HashSet<Behaviour> started = new();
    private static HashSet<(Collider2D, Collider2D)> contacts = new();
    private static readonly List<IEnumerator> routines = new();

    public static List<T> Live<T>() where T : Behaviour => objects.ToList().SelectMany(o => o.components.OfType<T>()).Where(IsLive).ToList();

    private static bool IsLive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);

    private static void Send(List<MonoBehaviour> behaviours, string message, params object[] args)
    {
        foreach (MonoBehaviour b in behaviours.Where(IsLive))
        {
            if (b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args) is IEnumerator routine)
            {
                Run(routine);
            }
        }
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add(routine);
        }
    }

    public static void Wake() => Send(Live<MonoBehaviour>().Where(awoken.Add).ToList(), "Awake");

    public static void Frame()
    {
        Wake();
        List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
        Send(behaviours.Where(started.Add).ToList(), "Start");
        // This runs once per Frame, while Unity may run FixedUpdate zero or several times in a
        // frame.
        Send(behaviours, "FixedUpdate");
        var boxes = Live<BoxCollider2D>();
        HashSet<(Collider2D, Collider2D)> now = new();
        foreach (BoxCollider2D a in boxes)
        {
            foreach (BoxCollider2D b in boxes.Where(b => b != a && (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null
                && a.Overlaps(b.transform.position, b.size)))
            {
                if (now.Add((a, b)) && !contacts.Contains((a, b)))
                {
                    Send(a.gameObject.components.OfType<MonoBehaviour>().ToList(), "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                }
            }
        }

        contacts = now;
        Send(behaviours, "Update");
        routines.RemoveAll(r => !(r.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.MoveNext());
    }
}

public struct LayerMask
{
    public int value;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    /// <summary>
    /// Unlike Unity's exact cast, this samples the ray every 0.01 units and tests whether each
    /// point lies inside a box. A box thinner than a step, or touched only at its edge, can be
    /// missed.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask layerMask)
    {
        List<BoxCollider2D> boxes = Engine.Live<BoxCollider2D>().FindAll(c => (layerMask.value >> c.gameObject.layer & 1) == 1);
        for (float along = 0; along <= distance; along += 0.01f)
        {
            Vector2 point = origin + direction.normalized * along;
            BoxCollider2D hit = boxes.Find(c => c.Overlaps(point, new Vector2(0, 0)));
            if (hit != null)
            {
                return new RaycastHit2D { collider = hit };
            }
        }

        return new RaycastHit2D();
    }
}
