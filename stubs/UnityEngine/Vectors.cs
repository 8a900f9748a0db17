// Stands in for the Unity engine's vector types; nothing in the game turns, so Quaternion is empty.
namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 up => new Vector2(0, 1);

    public Vector2 normalized
    {
        get
        {
            float length = System.MathF.Sqrt(x * x + y * y);
            return length > 0 ? this * (1 / length) : this;
        }
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    /// <summary>
    /// This is an exact comparison, whereas Unity's == treats vectors less than about 1e-5 apart as
    /// equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 delta = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
        float distance = System.MathF.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
        return distance <= maxDistanceDelta ? target : current + delta * (maxDistanceDelta / distance);
    }
}

public struct Quaternion
{
}
