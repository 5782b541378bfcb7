// Stands in for the Unity engine: rendering, camera, animation, audio and collider components and assets (no-ops that keep the values set).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material ownMaterial;
        Material[] ownMaterials;

        public bool enabled { get; set; } = true;
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
        /// <summary>
        /// Shares one slot with material, so setting this also changes what material reads. Unity
        /// keeps the shared asset apart from the per-renderer copy.
        /// </summary>
        public Material sharedMaterial { set { ownMaterial = value; } }
        public Material[] materials { get { return ownMaterials ?? new Material[] { material }; } set { ownMaterials = value; } }
        /// <summary>
        /// Always a zero-size box at the position, unlike Unity, which bounds the drawn mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; }

        // the first enabled camera of an active scene object
        public static Camera main
        {
            // The MainCamera tag, which Unity requires, is not checked.
            get
            {
                foreach (GameObject g in EngineHost.sceneObjects)
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled && g.activeInHierarchy) return c;
                }
                return null;
            }
        }

        // a plain perspective model over the Screen size
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The viewport rect is ignored, and the ray starts at the camera position rather than
            // on the near plane as in Unity.
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
            Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(p.z) < 1e-6f) return new Vector3(0, 0, p.z);
            return new Vector3((p.x / (p.z * tan * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * tan) + 1) / 2 * Screen.height, p.z);
        }
    }

    public class GUIElement : Behaviour { }
    public sealed class GUILayer : Behaviour { }

    public sealed class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class TrackedReference { }

    // Any name gives a state; nothing is played.
    public sealed class AnimationState : TrackedReference
    {
        public float speed { get; set; } = 1f;
        public float length { get; internal set; }
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float normalizedSpeed { get; set; }
        public float normalizedTime { get; set; }
        public bool enabled { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float weight { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name makes a new state of length 0, where Unity gives null.
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return true; }
        /// <summary>
        /// Reports success for any name, where Unity returns false when the clip is missing.
        /// </summary>
        public bool Play(string animation) { return true; }
        public void CrossFade(string animation) { }
        public void Stop() { }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider { }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Color[] colors { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv2 { get; set; }
        public int[] triangles { get; set; }
        public void Clear() { vertices = null; colors = null; uv = null; uv2 = null; triangles = null; }
    }

    // Keeps the colours and floats set on it; every property exists; an unset colour reads white.
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
        public Color GetColor(string propertyName) { return values.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
        /// <summary>
        /// True for any name, unlike Unity, which asks the shader.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
        public Color color { set { SetColor("_Color", value); } }
        public Texture mainTexture { set { values["_MainTex"] = value; } }
        public Vector2 mainTextureOffset { set { values["_MainTex_ST"] = value; } }
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Size and format are ignored, and ReadPixels reads nothing.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // Never goes to the network: done at once, with an error.
    public sealed class WWW : IDisposable
    {
        public WWW(string url) { error = "WWW is not available here: " + url; }
        public string error { get; private set; }
        public AssetBundle assetBundle { get { return null; } }
        public void Dispose() { }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }
}
