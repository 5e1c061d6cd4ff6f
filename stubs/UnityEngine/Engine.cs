// Stand-in for the Unity engine's player loop and scene manager; Unity itself has no such class.
// host/ registers the scenes (built in code) and runs frames; the scripts reach it through Object,
// MonoBehaviour and Application. A frame: Start for every due script (an object's children before it,
// else in creation order), the mouse messages, Update, the coroutines, then a requested scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int framesPerSecond = 60;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool dirty;
        public static string sceneName;
        static (string name, Action build)[] scenes;
        static int pending = -1;
        static int frame, levelFrames;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float resumeAt;
            public int lastFrame;
            public bool stopped;
        }

        // Drops every object, loads scene 0 and runs its first frame; a scene's build index is its place here.
        public static void Boot(params (string name, Action build)[] sceneList)
        {
            scenes = sceneList;
            objects.Clear();
            routines.Clear();
            pending = -1;
            Load(0, false);
            Frame();
        }

        public static void Prefab(params GameObject[] roots)
        {
            Remove(roots.SelectMany(Tree));
        }

        static void Remove(IEnumerable<GameObject> gone)
        {
            foreach (var o in gone.ToList())
            {
                o.inScene = false;
                objects.Remove(o);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject o)
        {
            return new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        public static void LoadLevel(int index)
        {
            pending = index;
        }

        public static void LoadLevel(string name)
        {
            pending = Array.FindIndex(scenes, s => s.name == name);
        }

        static void Load(int index, bool notify)
        {
            Remove(objects.Where(o => !Root(o.transform).kept));
            routines.RemoveAll(r => !r.owner.gameObject.inScene);
            sceneName = scenes[index].name;
            Time.timeSinceLevelLoad = levelFrames = 0;
            Console.WriteLine("Loaded scene " + index + " \"" + sceneName + "\"");
            scenes[index].build();
            if (notify)
                foreach (var o in objects.ToList())
                    if (o.activeInHierarchy)
                        Send(o, "OnLevelWasLoaded", index);
            StartDue();
        }

        static GameObject Root(Transform t)
        {
            return t.parent == null ? t.gameObject : Root(t.parent);
        }

        public static void Frame()
        {
            frame++;
            // Time moves by exactly 1/60 second a frame, unlike Unity, where it follows the real
            // clock.
            Time.timeSinceLevelLoad = ++levelFrames / (float)framesPerSecond;
            StartDue();
            GameObject p = Input.pointer;
            if (p != null && p.inScene && p.activeInHierarchy)
            {
                // Mouse messages go to the pointer object with or without a Collider, unlike
                // Unity, which needs one; OnMouseUp is never sent here.
                if (Input.down)
                    Send(p, "OnMouseDown");
                Send(p, "OnMouseOver");
                StartDue();
            }
            foreach (var o in objects.ToList())
                if (o.inScene && o.activeInHierarchy)
                    foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                        if (b.started)
                            Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.lastFrame != frame && Time.timeSinceLevelLoad >= r.resumeAt)
                    Step(r);
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index, true);
            }
        }

        static void StartDue()
        {
            while (dirty)
            {
                dirty = false;
                foreach (var o in objects.ToList())
                    if (o.inScene && o.activeInHierarchy)
                        StartTree(o);
            }
        }

        static void StartTree(GameObject o)
        {
            foreach (Transform c in o.transform)
                if (c.gameObject.inScene && c.gameObject.activeSelf)
                    StartTree(c.gameObject);
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (!b.started && o.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        // Calls the named message on every script of the object that has it; false if none has.
        public static bool Send(GameObject o, string message, params object[] args)
        {
            bool found = false;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (Method(b.GetType(), message, args.Length) != null)
                {
                    found = true;
                    Call(b, message, args);
                }
            return found;
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out var m))
                methods[(type, name, argc)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return m;
        }

        // A script's exception is printed and the game goes on, as in the engine.
        static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        // Runs the coroutine up to its first yield at once, as the engine does.
        public static void StartCoroutine(MonoBehaviour owner, string name)
        {
            if (Call(owner, name) is IEnumerator body)
            {
                var r = new Routine { owner = owner, name = name, body = body };
                routines.Add(r);
                Step(r);
            }
        }

        public static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (var r in routines.Where(r => r.owner == owner && r.name == name))
                r.stopped = true;
        }

        static void Step(Routine r)
        {
            r.lastFrame = frame;
            if (r.stopped || !r.body.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.timeSinceLevelLoad + w.seconds : 0;
        }

        public static Object Clone(Object original, Vector3 position)
        {
            GameObject source = (original as GameObject) ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.localEulerAngles = Vector3.zero;
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Fields that point inside the copied hierarchy point at the copy's own parts.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        object value = f.GetValue(source);
                        if (value is Object o && map.TryGetValue(o, out Object inside))
                            value = inside;
                        else if (value is Array a)
                            value = a.Clone();
                        f.SetValue(copy, value);
                    }
        }
    }
}
