// Stand-in for the Unity engine: time, scene loading, resources, saved settings, JSON, logging and
// the plain components (animator, audio, sprite renderer) that the scripts set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Text files come from the Resources folder beside the build; prefabs are those the example
    /// registered under their path.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab == null)
            {
                Debug.LogError("Resources.Load: nothing at " + path);
            }
            return prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset))
            {
                return Load(path) as T;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : (T)(Object)new TextAsset { text = File.ReadAllText(files[0]), name = path };
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public fields; OnAfterDeserialize runs on each ISerializationCallbackReceiver filled.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            T result = JsonSerializer.Deserialize<T>(json, options);
            Received(result);
            return result;
        }

        private static void Received(object value)
        {
            if (value is IEnumerable list && !(value is string))
            {
                foreach (object item in list)
                {
                    Received(item);
                }
            }
            else if (value != null && value.GetType().IsClass && !(value is string))
            {
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Received(f.GetValue(value));
                }
                (value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            }
        }
    }

    /// <summary>
    /// Nothing is animated here; the parameters that the scripts set are not read.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
    }

    public class AudioSource : Behaviour
    {
        private float level = 1f;

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>
        /// No sound is played here.
        /// </summary>
        public void Play()
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the start of the next frame; the loaded scene's objects are destroyed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadLater(sceneName);
        }

        /// <summary>
        /// Progress climbs to 0.9 and holds there until allowSceneActivation; then the scene is
        /// activated and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadAsync(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
