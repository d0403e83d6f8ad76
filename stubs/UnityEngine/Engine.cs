// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The host-facing side of the stand-in (the example and the tests call it, no game script does).</summary>
    public static class Engine
    {
        // ---- Log ----

        static TextWriter log;

        /// <summary>Where Debug.Log, print and exceptions in scripts are written (default Console.Out).</summary>
        public static TextWriter Log
        {
            get { return log ?? Console.Out; }
            set { log = value; }
        }

        internal static void WriteLog(string line) { Log.WriteLine(line); }

        // ---- Prefs ----

        static string prefsPath;

        /// <summary>The prefs file: RAFT_PREFS, else "prefs.txt". Setting it drops the prefs in memory and reads that file.</summary>
        public static string PrefsPath
        {
            get
            {
                if (prefsPath == null)
                {
                    var env = Environment.GetEnvironmentVariable("RAFT_PREFS");
                    prefsPath = string.IsNullOrEmpty(env) ? "prefs.txt" : env;
                }
                return prefsPath;
            }
            set
            {
                prefsPath = value;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>Every PlayerPrefs key with its value (int, float or string), in key order.</summary>
        public static IEnumerable<KeyValuePair<string, object>> PrefsEntries
        {
            get { return PlayerPrefs.Entries(); }
        }

        // ---- Resources ----

        /// <summary>The folder text assets are read from: the program's folder + "/Resources".</summary>
        public static string ResourcesFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Resources.Load(path) returns the asset (path without extension); a GameObject registered here becomes a prefab.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (asset is GameObject go && !go.isAsset) MakePrefab(go);
            else if (asset is Component c && !c.gameObject.isAsset) MakePrefab(c.gameObject);
            Resources.registered[path] = asset;
        }

        /// <summary>go and its subtree become a prefab: no messages, not found by Find*, survive LoadScene; Instantiate copies it.</summary>
        public static void MakePrefab(GameObject go)
        {
            if (!ReferenceEquals(go.transform.parent, null)) go.transform.SetParentSilently(null);
            World.MarkAsset(go, true);
        }

        // ---- Scenes ----

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int pendingScene = -1;

        /// <summary>SceneManager.LoadScene(index) builds the scene again through this.</summary>
        public static void RegisterScene(int index, Action build) { builders[index] = build; }

        /// <summary>Now: destroys the scene, runs the builder in loading mode, then Awake + OnEnable in creation order.</summary>
        public static void LoadScene(int index)
        {
            Action build;
            if (!builders.TryGetValue(index, out build)) throw new ArgumentException("No scene registered with index " + index);
            pendingScene = -1;
            World.DestroyScene();
            Coroutines.Clear();
            Invokes.Clear();
            Physics.Clear();
            World.loading = true;
            try
            {
                build();
            }
            finally
            {
                World.loading = false;
            }
            World.WakeAll();
        }

        internal static void RequestSceneLoad(int index)
        {
            if (!builders.ContainsKey(index)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded: none registered."); return; }
            pendingScene = index;
        }

        /// <summary>Root scene objects (not prefabs), in creation order.</summary>
        public static IEnumerable<GameObject> SceneRoots
        {
            get
            {
                var list = new List<GameObject>();
                foreach (var go in World.objects)
                    if (!go.destroyed && !go.isAsset && ReferenceEquals(go.transform.parent, null)) list.Add(go);
                return list;
            }
        }

        /// <summary>
        /// "GameController/Inventory/...": a root by name (active or not), then a child by name at each
        /// step; "Name[n]" is the n-th (from 0) of those so named. Null if none.
        /// </summary>
        public static GameObject FindPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            IEnumerable<GameObject> level = SceneRoots;
            GameObject found = null;
            foreach (var step in path.Trim('/').Split('/'))
            {
                string name = step;
                int n = 0, open = step.LastIndexOf('[');
                if (step.EndsWith("]") && open > 0 && int.TryParse(step.Substring(open + 1, step.Length - open - 2), out n))
                    name = step.Substring(0, open);
                found = null;
                foreach (var go in level)
                    if (go.name == name && n-- == 0) { found = go; break; }
                if (found == null) return null;
                var children = new List<GameObject>();
                foreach (Transform child in found.transform) children.Add(child.gameObject);
                level = children;
            }
            return found;
        }

        // ---- Frames ----

        /// <summary>One frame: Starts, Update, coroutines, invokes, FixedUpdate, physics, LateUpdate, destroys, scene load.</summary>
        public static void Step(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            World.RunStarts();
            World.RunMessage("Update");
            Coroutines.Run();
            Invokes.Run();
            if (Time.deltaTime > 0f) World.RunMessage("FixedUpdate");
            Physics.Step(Time.deltaTime);
            World.RunMessage("LateUpdate");
            World.ProcessDestroys();
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        /// <summary>Steps until that much unscaled time has gone.</summary>
        public static void Run(float seconds, float deltaTime = 0.05f)
        {
            if (deltaTime <= 0f) throw new ArgumentException("deltaTime must be positive");
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        // ---- Application messages ----

        /// <summary>Sent to every enabled script of every active scene object, e.g. ("OnApplicationPause", true).</summary>
        public static void SendApplicationMessage(string name, params object[] args)
        {
            World.Broadcast(name, args);
        }

        /// <summary>OnApplicationQuit to all, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            SendApplicationMessage("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- Pointer and drag ----
        // Each ends as the frame that handled the input would: with the destroys it asked for.

        static bool Usable(GameObject go, string what)
        {
            if (Object.IsNull(go)) { WriteLog(what + " ignored: no object"); return false; }
            if (!go.activeInHierarchy || go.isAsset) { WriteLog(what + " ignored: " + go.name + " is not active in the scene"); return false; }
            return true;
        }

        /// <summary>IPointerDownHandler on go (or the nearest ancestor that has one), incl. EventTrigger PointerDown entries.</summary>
        public static void PointerDown(GameObject go)
        {
            if (!Usable(go, "PointerDown")) return;
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, new PointerEventData(), (h, d) => h.OnPointerDown((PointerEventData)d));
            World.ProcessDestroys();
        }

        public static void PointerUp(GameObject go)
        {
            if (!Usable(go, "PointerUp")) return;
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(go, new PointerEventData(), (h, d) => h.OnPointerUp((PointerEventData)d));
            World.ProcessDestroys();
        }

        /// <summary>IPointerClickHandler on go (or the nearest ancestor that has one), incl. EventTrigger PointerClick entries.</summary>
        public static void PointerClick(GameObject go)
        {
            if (!Usable(go, "PointerClick")) return;
            ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(go, new PointerEventData(), (h, d) => h.OnPointerClick((PointerEventData)d));
            World.ProcessDestroys();
        }

        /// <summary>OnBeginDrag/OnDrag on item's handlers, OnDrop on target's, OnEndDrag.</summary>
        public static void Drag(GameObject item, GameObject target)
        {
            if (!Usable(item, "Drag")) return;
            var dragged = ExecuteEvents.GetEventHandler<IDragHandler>(item) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(item) ?? item;
            var data = new PointerEventData();
            ExecuteEvents.Execute<IBeginDragHandler>(dragged, data, (h, d) => h.OnBeginDrag((PointerEventData)d));
            ExecuteEvents.Execute<IDragHandler>(dragged, data, (h, d) => h.OnDrag((PointerEventData)d));
            if (!Object.IsNull(target) && target.activeInHierarchy)
                ExecuteEvents.ExecuteHierarchy<IDropHandler>(target, data, (h, d) => h.OnDrop((PointerEventData)d));
            if (!Object.IsNull(dragged))
                ExecuteEvents.Execute<IEndDragHandler>(dragged, data, (h, d) => h.OnEndDrag((PointerEventData)d));
            World.ProcessDestroys();
        }

        // ---- Input ----

        /// <summary>Input.GetAxis(name) returns this value until set again.</summary>
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        // ---- Reset ----

        /// <summary>Drops everything without messages (scene, prefabs, resources, builders, coroutines, axes, time); prefs stay.</summary>
        public static void Reset()
        {
            World.Clear();
            Physics.Clear();
            Resources.registered.Clear();
            builders.Clear();
            pendingScene = -1;
            Input.axes.Clear();
            Time.Reset();
        }
    }
}
