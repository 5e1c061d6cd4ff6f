// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour, Transform,
// RectTransform). Unity can't run here and no registry serves it; this keeps the members the scripts and
// host/ call. Positions, angles and scales are plain arithmetic: a parent's rotation doesn't move its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored and the copy's angles are set to zero, unlike
            // Unity, which applies the rotation.
            return Engine.Clone(original, position);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public bool kept;//DontDestroyOnLoad
        public bool inScene = true;//false for prefabs and destroyed objects

        // A RectTransform among the types takes the place of the Transform, as in Unity.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)AddComponent(types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            Engine.objects.Add(this);
            Engine.dirty = true;
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // No OnEnable or OnDisable is sent, unlike Unity.
            Engine.dirty |= value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
                return null;
            return GetComponent(type) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Like Unity's serializer, public string and array fields start as "" and empty arrays.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            foreach (var f in type.GetFields().Where(f => f.GetValue(c) == null))
                if (f.FieldType == typeof(string))
                    f.SetValue(c, "");
                else if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            c.gameObject = this;
            components.Add(c);
            Engine.dirty = true;
            return c;
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole, so a "/" path finds nothing here, unlike Unity, where it
            // walks down the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutine(this, methodName);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;
        public List<Transform> children = new List<Transform>();
        private Transform up;

        public Transform parent
        {
            get { return up; }
            set { SetParent(value); }
        }

        // Keeps the world position, angles and scale, as Unity does.
        public void SetParent(Transform p)
        {
            Vector3 pos = position, angles = eulerAngles, scale = lossyScale;
            if (up != null)
                up.children.Remove(this);
            up = p;
            if (p != null)
                p.children.Add(this);
            position = pos;
            eulerAngles = angles;
            localScale = p == null ? scale : Vector3.Div(scale, p.lossyScale);
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition); }
            set { localPosition = up == null ? value : Vector3.Div(value - up.position, up.lossyScale); }
        }

        public Vector3 eulerAngles
        {
            // Angles add axis by axis instead of composing rotations as Unity does.
            get { return Wrap(up == null ? localEulerAngles : up.eulerAngles + localEulerAngles); }
            set { localEulerAngles = Wrap(up == null ? value : value - up.eulerAngles); }
        }

        public Vector3 lossyScale
        {
            get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); }
        }

        static Vector3 Wrap(Vector3 v)
        {
            return new Vector3((v.x % 360 + 360) % 360, (v.y % 360 + 360) % 360, (v.z % 360 + 360) % 360);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // relativeTo is ignored and the angles are always added to the local ones, unlike
            // Unity, which turns about world axes for Space.World.
            localEulerAngles = localEulerAngles + eulers;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis * angle);
        }

        // Every caller turns the object about its own position, which therefore stays where it is.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Rotate(axis * angle);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
