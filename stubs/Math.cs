// Stand-in for the engine's math types (vectors, quaternions, Mathf, Rect, Color, Random): real maths, only the members the game and the stand-in use.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

    public static readonly Vector3 zero = new(0, 0, 0), up = new(0, 1, 0),
        down = new(0, -1, 0), right = new(1, 0, 0), forward = new(0, 0, 1),
        back = new(0, 0, -1);

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector3 normalized => Normalize(this);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => HashCode.Combine(x, y, z);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
    {
        Vector3 d = target - current;
        float m = d.magnitude;
        return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
    }

    public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static readonly Vector2 zero = new(0, 0);

    public float sqrMagnitude => x * x + y * y;
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => a * d;
    public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);

    public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
    public override int GetHashCode() => HashCode.Combine(x, y);

    public static Vector2 ClampMagnitude(Vector2 v, float max) =>
        v.sqrMagnitude > max * max ? v.normalized * max : v;

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static readonly Quaternion identity = new(0, 0, 0, 1);

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Vector3 n = axis.normalized;
        float h = angle * Mathf.Deg2Rad * 0.5f, s = MathF.Sin(h);
        return new(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
    }

    // Applied Z first, then X, then Y.
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    public Vector3 eulerAngles
    {
        get
        {
            // R = Ry * Rx * Rz; row 1 is (cx*sz, cx*cz, -sx), column 2 is (sy*cx, -sx, cy*cx).
            float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), cx = MathF.Sqrt(m10 * m10 + m11 * m11);
            float ax = MathF.Atan2(-2 * (y * z - w * x), cx), ay, az = 0;
            if (cx > 1e-4f)
            {
                ay = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                az = MathF.Atan2(m10, m11);
            }
            else ay = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
            return new(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
        }
    }

    static float Wrap(float a) { a %= 360; if (a <= 0) a += 360; return a >= 360 ? 0 : a; }

    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
    public static Quaternion LookRotation(Vector3 forward, Vector3 up)
    {
        Vector3 f = forward.normalized;
        // A zero forward gives identity here with nothing logged, while Unity also logs that the
        // look rotation viewing vector is zero.
        if (f.sqrMagnitude < 0.5f) return identity;
        Quaternion q = Euler(-MathF.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        Vector3 r = Vector3.Cross(up, f);
        if (r.sqrMagnitude < 1e-10f) return q;
        // Roll about f so that the local up matches the requested one.
        Vector3 u = Vector3.Cross(f, r.normalized), u0 = q * Vector3.up;
        return AngleAxis(MathF.Atan2(Vector3.Dot(Vector3.Cross(u0, u), f), Vector3.Dot(u0, u)) * Mathf.Rad2Deg, f) * q;
    }

    public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return n < 1e-20f ? identity : new(-q.x / n, -q.y / n, -q.z / n, q.w / n); }

    public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new(q.x, q.y, q.z);
        Vector3 t = 2 * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }

    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

    public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);

    public override string ToString() => FormattableString.Invariant($"({x:F5}, {y:F5}, {z:F5}, {w:F5})");
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180;
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Abs(float f) => Math.Abs(f);
    public static float Max(float a, float b) => a > b ? a : b;

    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

    /// <summary>
    /// Math.Sign gives 0 where Unity's Mathf.Sign gives 1, so with a negative maxDelta and current
    /// equal to target this returns current, while Unity moves current by maxDelta.
    /// </summary>
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;

    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Tan(float f) => MathF.Tan(f);
    public static float Round(float f) => MathF.Round(f);
}

public struct Rect
{
    float _x, _y, _w, _h;

    public Rect(float x, float y, float width, float height) { _x = x; _y = y; _w = width; _h = height; }

    public float x { get => _x; set => _x = value; }
    public float y { get => _y; set => _y = value; }
    public float width { get => _w; set => _w = value; }
    public float height { get => _h; set => _h = value; }

    public float xMin => _x;
    public float yMin => _y;
    public float xMax => _x + _w;
    public float yMax => _y + _h;

    public void Set(float x, float y, float width, float height) { _x = x; _y = y; _w = width; _h = height; }

    public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;

    public static bool operator ==(Rect a, Rect b) => a._x == b._x && a._y == b._y && a._w == b._w && a._h == b._h;
    public static bool operator !=(Rect a, Rect b) => !(a == b);
    public override bool Equals(object o) => o is Rect r && this == r;
    public override int GetHashCode() => HashCode.Combine(_x, _y, _w, _h);

    public override string ToString() => FormattableString.Invariant($"(x:{_x:F2}, y:{_y:F2}, width:{_w:F2}, height:{_h:F2})");
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static readonly Color white = new(1, 1, 1, 1), grey = new(0.5f, 0.5f, 0.5f, 1);

    public static bool operator ==(Color x, Color y) =>
        (new Vector3(x.r - y.r, x.g - y.g, x.b - y.b).sqrMagnitude + (x.a - y.a) * (x.a - y.a)) < 9.99999944E-11f;
    public static bool operator !=(Color x, Color y) => !(x == y);

    public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);

    public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
}

public static class Random
{
    static readonly System.Random s_rng = new();

    public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
}
