// Stand-in for Unity's colliders, rigidbodies, renderers, meshes, materials, particles and
// cameras. Contacts between boxes are found by EngineHost each frame; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world box around the collider's eight corners.</summary>
        internal Bounds WorldBounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1f;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                var p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>Bodies never fall asleep here, so they always report contacts.</summary>
        public bool IsSleeping() { return false; }
        public void WakeUp() { }
    }

    public class Collision
    {
        readonly Collider _collider;
        internal Collision(Collider other) { _collider = other; }
        public GameObject gameObject { get { return _collider.gameObject; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
    }

    public class Renderer : Behaviour
    {
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] bool _instanced;

        /// <summary>The world box of the object's scale around its position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        /// <summary>Like Unity, the first read gives this renderer its own copies of the materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
                    _instanced = true;
                }
                return (Material[])sharedMaterials.Clone();
            }
            set { sharedMaterials = (Material[])value.Clone(); _instanced = true; }
        }

        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set
            {
                var m = sharedMaterials.Length > 0 ? (Material[])sharedMaterials.Clone() : new Material[1];
                m[0] = value;
                materials = m;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Mesh(string name) { this.name = name; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        Color _startColor = Color.white;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>Nothing is drawn, so a burst shows nothing.</summary>
        public void Play() { }

        /// <summary>Like Unity's, a handle whose settings write through to its particle system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem _system;
            internal MainModule(ParticleSystem system) { _system = system; }
            public Color startColor { get { return _system._startColor; } set { _system._startColor = value; } }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return EngineHost.All<Camera>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }
    }
}
