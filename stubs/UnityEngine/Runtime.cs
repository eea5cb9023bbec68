// Stand-in for the game engine's runtime services (UnityEngine): log, paths, screen, clock, web
// requests, and the plain components that the scripts switch on and off (renderers, colliders,
// particles, audio, animation) with no drawing, sound or simulation behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("WARNING: " + message);
        }
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>
        /// PERSISTENT_DATA_PATH when set, else a folder in the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = _persistentDataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner");
                Directory.CreateDirectory(path);
                return path;
            }
            set { _persistentDataPath = value; }
        }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
    }

    public static class Time
    {
        public static float time { get { return (float)EngineLoop.time; } }
        public static float deltaTime { get { return EngineLoop.deltaTime; } }
    }

    /// <summary>
    /// A real HTTP GET. It goes through the proxy set here, else through the http_proxy setting.
    /// </summary>
    public class WWW
    {
        public static IWebProxy proxy;

        private readonly Task _request;

        public WWW(string url)
        {
            _request = Get(url);
        }

        public bool isDone { get { return _request.IsCompleted; } }

        public string error { get; private set; }

        public byte[] bytes { get; private set; }

        private async Task Get(string url)
        {
            HttpClientHandler handler = new HttpClientHandler();
            if (proxy != null)
            {
                handler.Proxy = proxy;
            }
            try
            {
                using (HttpClient client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(10);
                    HttpResponseMessage response = await client.GetAsync(url);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
        }
    }

    public class AnimationClip : Object
    {
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public bool enabled;
    }

    /// <summary>
    /// Keeps its clips' states; Play marks one playing from its start. Nothing is animated.
    /// </summary>
    public class Animation : Behaviour
    {
        public List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState s in states)
            {
                s.enabled = s == state;
            }
            if (state != null)
            {
                state.time = 0f;
            }
            return state != null;
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
            // No particles are simulated, so there are none to clear.
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public int priority = 128;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// True in the frame that the host clicks the label.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return EngineLoop.Clicked(text);
        }
    }

    public static class GUILayout
    {
        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }
    }

    public class AndroidJavaObject
    {
        public readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }
    }
}
