// Stand-in for the engine's built-in components: Camera (plain perspective projection),
// colliders, renderers, particles, Animator, Animation, AudioSource, NavMeshAgent (moves
// straight toward its destination) and WWW (reads the web from the folder named by $WWW_ROOT).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                return Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        float Focal { get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        /// <summary>
        /// Always projects in perspective around the screen centre and ignores rect and
        /// orthographicSize, unlike Unity, which honours the viewport rect and an orthographic
        /// camera. ScreenToWorldPoint does the same in reverse.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width / 2f + p.x * Focal / p.z, Screen.height / 2f + p.y * Focal / p.z, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float z = position.z;
            var local = new Vector3((position.x - Screen.width / 2f) * z / Focal, (position.y - Screen.height / 2f) * z / Focal, z);
            return transform.TransformPoint(local);
        }
        public override string Describe() { return "rect " + rect + ", orthographicSize " + orthographicSize; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public override string Describe() { return enabled ? "enabled" : "disabled"; }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public override string Describe() { return enabled ? "enabled" : "disabled"; }
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
        public override string Describe() { return base.Describe() + ", from " + positions[0] + " to " + positions[1]; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public override string Describe() { return isPlaying ? "playing" : "stopped"; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public bool IsTriggered(string name) { return parameters.TryGetValue(name, out var v) && v is string; }
        public override string Describe()
        {
            return (enabled ? "enabled" : "disabled") + ", speed " + speed + string.Concat(parameters.Select(p => ", " + p.Key + "=" + p.Value));
        }
    }

    public class AnimationState { public float speed = 1f; }

    public class Animation : Behaviour
    {
        public string clip = "";
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }
        public bool isPlaying { get { return playing != null; } }
        public AnimationState this[string name]
        {
            // An unknown name gets a new state here, unlike Unity, which gives null for a clip the
            // Animation doesn't hold.
            get { if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; }
        }
        public bool Play() { return Play(clip); }
        /// <summary>
        /// Any name plays and true comes back, unlike Unity, which returns false when no such clip
        /// exists.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
        public override string Describe()
        {
            return (isPlaying ? "playing " + playing + " at speed " + this[playing].speed : "stopped");
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend, minDistance = 1f;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// Only flags the source as playing, and no audio is produced.
        /// </summary>
        public void Play() { if (isActiveAndEnabled) isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { if (isActiveAndEnabled) lastOneShot = clip; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.PlayOneShot(clip);
            // The temporary object is destroyed after one second, unlike Unity, which destroys it
            // once the clip's length has passed.
            Object.Destroy(go, 1f);
        }
        internal override void Switched(bool nowOn)
        {
            if (!nowOn) isPlaying = false;
            else if (playOnAwake && clip != null) Play();
        }
        public override string Describe()
        {
            return (enabled ? "" : "disabled, ") + "clip " + (clip ? clip.name : "none") + (isPlaying ? ", playing" : ", not playing")
                + (loop ? ", loop" : "") + (lastOneShot ? ", last one-shot " + lastOneShot.name : "");
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3? target;
        /// <summary>
        /// Always accepts the destination and returns true, unlike Unity, which returns false when
        /// the request fails.
        /// </summary>
        public bool SetDestination(Vector3 position) { target = position; return true; }
        public Vector3 destination { get { return target ?? transform.position; } }
        public float remainingDistance { get { return target.HasValue ? Vector3.Distance(transform.position, target.Value) : 0f; } }
        internal void Move()
        {
            if (target.HasValue && remainingDistance > stoppingDistance)
                transform.position = Vector3.MoveTowards(transform.position, target.Value, speed * Time.deltaTime);
        }
        public override string Describe()
        {
            return (enabled ? "" : "disabled, ") + "destination " + destination + ", remaining " + remainingDistance.ToString("F2") + ", speed " + speed;
        }
    }

    public class WWW
    {
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }
        readonly string file;

        public WWW(string url)
        {
            string root = Environment.GetEnvironmentVariable("WWW_ROOT");
            Uri uri;
            if (string.IsNullOrEmpty(root) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                error = "Cannot resolve destination host";
                return;
            }
            string path = Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/'));
            file = Path.GetFileName(path);
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found";
        }

        // Reads the width and height from a PNG header.
        public void LoadImageIntoTexture(Texture2D tex)
        {
            // Only the size and name are set and no pixels are loaded, unlike Unity, which decodes
            // the image into the texture.
            if (bytes == null || bytes.Length < 24) return;
            tex.name = file;
            tex.width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
            tex.height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
        }
    }
}
