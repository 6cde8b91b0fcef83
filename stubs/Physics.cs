// Stand-in for the Unity engine (not Unity's code): 2D bodies move by their velocity and colliders report when they meet.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
    }

    // 形状看作圆角矩形：圆的半边长为零，矩形的半径为零
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => 0f;

        // 与另一圆角矩形的间距，不大于零即相交
        internal float Gap(Vector2 center, Vector2 half, float radius)
        {
            Vector2 d = (Vector2)transform.position - center;
            var outside = new Vector2(System.Math.Max(0, System.Math.Abs(d.x) - Half.x - half.x), System.Math.Max(0, System.Math.Abs(d.y) - Half.y - half.y));
            return outside.magnitude - Radius - radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
        internal override Vector2 Half => size / 2;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new() { ["Default"] = 0 };

        // 新名字在第一次询问时得到编号
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : layers[layerName] = layers.Count + 7;
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new(), ignored = new();

        static List<Collider2D> Colliders() => EngineLoop.Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static void IgnoreCollision(Collider2D a, Collider2D b) => ignored.Add((a, b));

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Colliders().Where(c => c.Gap(point, Vector2.zero, radius) <= 0).ToArray();

        // 沿线段步进：每步走到最近碰撞体的距离，直到碰到或走完
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var candidates = Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0).ToList();
            for (float t = 0; t <= distance && candidates.Count > 0;)
            {
                Vector2 p = origin + direction.normalized * t;
                var (gap, nearest) = candidates.Select(c => (c.Gap(p, Vector2.zero, 0), c)).MinBy(h => h.Item1);
                if (gap <= 1e-4f) return new RaycastHit2D { collider = nearest };
                t += gap;
            }
            return default;
        }

        // 移动刚体，再通知开始或结束相交的碰撞体
        internal static void Simulate()
        {
            foreach (var body in EngineLoop.Live().SelectMany(g => g.components.OfType<Rigidbody2D>()))
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (!ignored.Contains((all[i], all[j])) && !ignored.Contains((all[j], all[i])) && all[i].Gap(all[j].transform.position, all[j].Half, all[j].Radius) <= 0)
                        now.Add((all[i], all[j]));
            foreach (var pair in now.Except(touching).ToList()) Tell(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Except(now).ToList()) Tell(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            pair.a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => EngineLoop.Send(m, message, pair.b));
            pair.b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => EngineLoop.Send(m, message, pair.a));
        }
    }
}
