// Stand-in for the Unity engine, not the engine itself: only what Test.cs and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Setting parent only adds this transform to the new parent's children; there is no getter
        /// and no detaching from an old parent, unlike Unity.
        /// </summary>
        public Transform parent { set { value.children.Add(this); } }
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);
    }

    public class MonoBehaviour : Component { }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
