// A plain stand-in for the Unity engine: only the part that the scripts in src/ call, and the
// scene that the start and the tests build (new GameObject, AddComponent, SendMessage).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public string name;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (MonoBehaviour component in components)
            {
                if (component is T found) return found;
            }
            return default(T);
        }

        // Calls the method on each component that has it, as the engine calls Start and Update.
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) method.Invoke(component, null);
            }
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // A float from 0 to 1, both ends included.
        public static float value
        {
            get { return (float)(source.Next(0, 16777217) / 16777216.0); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int from min up to max, max left out.
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Round(float f)
        {
            return (float)System.Math.Round(f);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts only import this namespace.
    public class SceneManager
    {
    }
}
