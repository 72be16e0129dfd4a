// Stand-in for the Unity engine: 2D bodies, colliders and the overlap queries (no solid collisions).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        [NonSerialized] public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool simulated = true;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
        public void AddRelativeForce(Vector2 force) { AddRelativeForce(force, ForceMode2D.Force); }
        public void AddRelativeForce(Vector2 force, ForceMode2D mode) { AddForce(transform.rotation * (Vector3)force, mode); }

        internal void Simulate(float dt)
        {
            if (!simulated) return;
            if (!isKinematic) velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0f) transform.Rotate(0f, 0f, angularVelocity * dt);
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        /// <summary>
        /// Only x and y are compared here, and Contains below does the same, while Unity's Bounds
        /// tests all three axes.
        /// </summary>
        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y;
        }
        public bool Contains(Vector3 point)
        {
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector3 Scale { get { Vector3 s = transform.localScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), 1f); } }
        /// <summary>
        /// The offset is scaled but not rotated, and the bounds ignore rotation, while Unity
        /// rotates both with the transform.
        /// </summary>
        internal Vector3 Center { get { return transform.position + Vector3.Scale(offset, Scale); } }
        internal abstract Vector3 Size { get; }
        public Bounds bounds { get { return new Bounds(Center, Size); } }
        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }

        internal virtual bool Overlaps(Vector2 point, float radius)
        {
            Bounds b = bounds;
            float dx = Math.Max(b.min.x - point.x, Math.Max(0f, point.x - b.max.x));
            float dy = Math.Max(b.min.y - point.y, Math.Max(0f, point.y - b.max.y));
            return dx * dx + dy * dy <= radius * radius;
        }
        public bool OverlapPoint(Vector2 point) { return Overlaps(point, 0f); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector3 Size { get { return Vector3.Scale(size, Scale); } }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The capsule is tested as its full box, corners included, unlike Unity's capsule with
        /// rounded ends.
        /// </summary>
        internal override Vector3 Size { get { return Vector3.Scale(size, Scale); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float WorldRadius { get { return radius * Math.Max(Scale.x, Scale.y); } }
        internal override Vector3 Size { get { return Vector3.one * (2f * WorldRadius); } }
        internal override bool Overlaps(Vector2 point, float r)
        {
            return Vector2.Distance(Center, point) <= WorldRadius + r;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>
        /// This overload checks every layer, while Unity's default mask leaves out the Ignore
        /// Raycast layer.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, -1); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius));
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        // Layers past Unity's built-in ones are the project's own: each name gets the next free layer.
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }
}
