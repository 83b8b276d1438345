/*
 * Plain stand-in for the engine's rendering data: Mesh (vertex arrays and submeshes), MeshFilter,
 * Renderer/MeshRenderer with shared and per-renderer Material instances, Material, Shader,
 * ParticleSystem, Animator and Animation. Data only: nothing is drawn, no particle is simulated and
 * no clip is played; ParticleSystem, Animator and Animation record what was asked of them.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] verticesValue = new Vector3[0];
        Vector4[] tangentsValue = new Vector4[0];
        Color[] colorsValue = new Color[0];
        Vector2[] uvValue = new Vector2[0];
        readonly List<int[]> submeshes = new List<int[]> { new int[0] };
        internal MeshFilter ownedBy;

        public Mesh() { }

        // Arrays go in and out as copies, as the engine's do; null stands for empty.
        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(verticesValue); } set { verticesValue = Copy(value); } }
        public Vector4[] tangents { get { return Copy(tangentsValue); } set { tangentsValue = Copy(value); } }
        public Color[] colors { get { return Copy(colorsValue); } set { colorsValue = Copy(value); } }
        public Vector2[] uv { get { return Copy(uvValue); } set { uvValue = Copy(value); } }

        public Color32[] colors32 { get { return System.Array.ConvertAll(colorsValue, c => (Color32)c); } }

        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
        public void SetColors(List<Color32> inColors) { colors = inColors.ConvertAll(c => (Color)c).ToArray(); }

        public int subMeshCount
        {
            get { return submeshes.Count; }
            set
            {
                while (submeshes.Count > value) submeshes.RemoveAt(submeshes.Count - 1);
                while (submeshes.Count < value) submeshes.Add(new int[0]);
            }
        }

        // All submeshes one after the other; setting it leaves one submesh holding them.
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in submeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                submeshes.Clear();
                submeshes.Add(Copy(value));
            }
        }

        // Past the last submesh the engine logs an error and hands back no triangles.
        public int[] GetTriangles(int submesh)
        {
            if (submesh >= 0 && submesh < submeshes.Count) return Copy(submeshes[submesh]);
            Debug.LogError("Failed getting triangles. Submesh index is out of bounds.");
            return new int[0];
        }

        public void SetTriangles(int[] triangles, int submesh) { submeshes[submesh] = Copy(triangles); }

        public void RecalculateBounds() { }
        public void RecalculateNormals() { }

        internal Mesh Duplicate()
        {
            Mesh m = new Mesh { name = name + " Instance" };
            m.verticesValue = Copy(verticesValue);
            m.tangentsValue = Copy(tangentsValue);
            m.colorsValue = Copy(colorsValue);
            m.uvValue = Copy(uvValue);
            m.submeshes.Clear();
            foreach (int[] s in submeshes) m.submeshes.Add(Copy(s));
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // The first get turns the shared mesh into a copy this filter owns; later gets return it.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || sharedMesh.ownedBy != this)
                {
                    sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Duplicate();
                    sharedMesh.ownedBy = this;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null) value.ownedBy = this;
            }
        }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // Instances unique to this renderer: the first get copies each shared material and keeps
        // the copies as the shared ones; setting them keeps what is given, shared and as its own.
        public Material material
        {
            get { return shared.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; if (value != null) value.ownedBy = this; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) Own(i);
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in shared) if (m != null) m.ownedBy = this;
            }
        }

        Material Own(int i)
        {
            Material m = shared[i];
            if (m != null && m.ownedBy != this)
            {
                m = new Material(m) { name = m.name + " (Instance)", ownedBy = this };
                shared[i] = m;
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        Shader() { }

        // The same shader object for the same name, as the engine's loaded shaders are.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colours = new Dictionary<string, Color>();
        internal Renderer ownedBy;

        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, Color> pair in source.colours) colours[pair.Key] = pair.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        // A colour never set reads as clear (black with no alpha).
        public Color GetColor(string name) { return colours.TryGetValue(name, out Color c) ? c : Color.clear; }

        public void SetColor(string name, Color value) { colours[name] = value; }
    }

    // Plays for `duration` seconds of Time.time from Play (no looping, no particles simulated). A
    // behaviour here, so that it can play when its object becomes active, as the engine's does.
    public class ParticleSystem : MonoBehaviour
    {
        public float duration = 1f;
        public bool playOnAwake = true;
        public Color startColor = Color.white;
        bool played;
        float startTime;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        public bool isPlaying { get { return played && Time.time - startTime < duration; } }

        public void Play()
        {
            played = true;
            startTime = Time.time;
        }

        public void Stop() { played = false; }

        public bool IsAlive() { return isPlaying; }
    }

    // Records each trigger asked for, in order, for the host and tests.
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    // Counts the plays of the default clip, for the host and tests.
    public class Animation : Behaviour
    {
        public int playCount;

        public bool Play() { playCount++; return true; }
    }
}
