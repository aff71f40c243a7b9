// Stand-in for the Unity engine (not the engine): the built-in components the scripts use.
// Nothing is drawn or heard; each keeps the state that the game and the host read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class MeshRenderer : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip c) { clip = c; isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed, duration = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    // Keeps its parameters. A bound bool parameter sends its method to the GameObject every
    // few seconds of game time while it is true: how the scene gives the animation events.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string boundParameter, boundMethod;
        float every, timer;

        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;

        public void Bind(string parameter, string method, float seconds)
        {
            boundParameter = parameter; boundMethod = method; every = seconds;
        }

        void Update()
        {
            if (boundParameter == null || !GetBool(boundParameter)) { timer = 0; return; }
            timer += Time.deltaTime;
            if (timer >= every) { timer -= every; gameObject.Send(boundMethod); }
        }
    }

    // Walks straight to its destination while not stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        public bool isStopped;
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        void Update()
        {
            velocity = Vector3.zero;
            if (isStopped || destination == null) return;
            Vector3 to = destination.Value - transform.position;
            to.y = 0;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step) { transform.position += to; return; }
            velocity = to.normalized * speed;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
