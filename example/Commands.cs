/*
 * Turns one typed line into a command word and whitespace-separated arguments, acts on the engine
 * or on scene objects, and returns a text report. Most commands drive the engine through pointer
 * events, frame steps, axis input or transform changes; call and get reach components or classes
 * through reflection. Helpers such as Need, F, Find and Resolve throw CommandError on bad input,
 * and Run's catch blocks turn every exception into an "error: ..." line. Start resets the engine
 * and the game's statics and loads scene 0, and must run before any command. Quitted is shared
 * state: quit sets it, and Wait stops stepping once it is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's input as typed commands, one a line (see README). Run returns what the command
    /// did; a wrong path or member gives an "error: ..." line and nothing else happens.
    /// PATH is an object's path from the scene's root ("UI/ButtonsPanel/HookButton"); "static"
    /// in place of a PATH names a class instead ("get static SharkAI.health").
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Frame length in seconds for every Engine.Step here; wait turns seconds into frames with
        /// it, so 1 s gives 20 frames.
        /// </summary>
        public const float DeltaTime = 0.05f;
        /// <summary>
        /// Invariant culture keeps "." as the decimal separator when reading and printing numbers,
        /// whatever the machine's locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Set by "quit": the session is over.</summary>
        public static bool Quitted { get; private set; }

        /// <summary>
        /// Returns "" for blank or "#" lines, else the command's report; exceptions come back as
        /// "error:" text instead of escaping.
        /// </summary>
        public static string Run(string line)
        {
            // A null separator array splits on any whitespace, and RemoveEmptyEntries collapses
            // runs of spaces, so "get  X  A.b" still gives three tokens.
            string[] a = (line ?? "").Trim().Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return "";
            try
            {
                // Only the command word ignores case; paths and member names are matched exactly.
                switch (a[0].ToLowerInvariant())
                {
                    case "wait": return Wait(F(a, 1));
                    // Every token after PATH and Component.member is passed on as a method
                    // argument, so the argument count picks among same-named methods.
                    case "call": Need(a, 3); return Call(a[1], a[2], a.Skip(3).ToArray());
                    case "get": Need(a, 3); return Get(a[1], a[2]);
                    case "down": Engine.PointerDown(Find(a, 1)); return "down " + a[1];
                    case "up": Engine.PointerUp(Find(a, 1)); return "up " + a[1];
                    case "click": Engine.PointerClick(Find(a, 1)); return "click " + a[1];
                    case "drag": return Drag(Find(a, 1), Find(a, 2));
                    // V reads x y z from tokens 2 to 4; the world position is set, and the report
                    // echoes the resulting position.
                    case "move": { var go = Find(a, 1); go.transform.position = V(a); return "moved " + a[1] + " to " + go.transform.position; }
                    // Sets the world rotation, but the report shows localEulerAngles, which differ
                    // from the typed angles when a parent is rotated.
                    case "turn": { var go = Find(a, 1); go.transform.rotation = Quaternion.Euler(V(a)); return "turned " + a[1] + " to " + go.transform.localEulerAngles; }
                    case "look": return Look(F(a, 1), F(a, 2));
                    case "slide": { var slider = Find(a, 1).GetComponent<Slider>() ?? throw new CommandError(a[1] + " has no Slider"); slider.value = F(a, 2); return "slid " + a[1] + " to " + slider.value.ToString(Inv); }
                    // With no PATH, lists the scene roots one per line, marking inactive ones
                    // "[off]"; with a PATH, prints that object's whole subtree.
                    case "show": return a.Length == 1 ? string.Join("\n", Engine.SceneRoots.Select(r => r.name + (r.activeSelf ? "" : " [off]"))) : Show(Find(a, 1));
                    case "prefs": return Prefs();
                    case "messages": return Messages();
                    case "quit": return Quit();
                    default: return "error: unknown command " + a[0] + " (wait call down up click drag move turn look slide show get prefs messages quit)";
                }
            }
            catch (CommandError e) { return "error: " + e.Message; }
            catch (TargetInvocationException e) { return "error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace; }
            catch (System.Exception e) { return "error: " + e.GetType().Name + ": " + e.Message; }
        }

        /// <summary>
        /// Marks input problems; Run reports only the message for these, with no type name.
        /// </summary>
        class CommandError : System.Exception { public CommandError(string m) : base(m) { } }

        /// <summary>
        /// n counts the command word, so Need(a, 3) on "get X" reports "get needs 2 arguments".
        /// </summary>
        static void Need(string[] a, int n) { if (a.Length < n) throw new CommandError(a[0] + " needs " + (n - 1) + " arguments"); }

        static float F(string[] a, int i)
        {
            Need(a, i + 1);
            // NumberStyles.Float accepts a sign, decimal point and exponent such as "1e-3".
            if (!float.TryParse(a[i], NumberStyles.Float, Inv, out float f)) throw new CommandError("not a number: " + a[i]);
            return f;
        }

        static Vector3 V(string[] a) => new Vector3(F(a, 2), F(a, 3), F(a, 4));

        static GameObject Find(string[] a, int i)
        {
            Need(a, i + 1);
            var go = Engine.FindPath(a[i]);
            if (go == null) throw new CommandError("no object at " + a[i]);
            return go;
        }

        static string Wait(float seconds)
        {
            // Rounded to whole frames: 0.12 s / 0.05 = 2.4 gives 2 frames, and 0.01 s gives none.
            int frames = Mathf.RoundToInt(seconds / DeltaTime);
            // A frame that sets Quitted ends the wait early.
            for (int i = 0; i < frames && !Quitted; i++) Engine.Step(DeltaTime);
            return "waited " + seconds.ToString(Inv) + " s (" + frames + " frames), time " + Time.time.ToString("0.##", Inv);
        }

        static string Look(float dx, float dy)
        {
            // The axes hold dx and dy for exactly one frame and are then zeroed, so a look is a
            // single-frame mouse delta.
            Engine.SetAxis("Mouse X", dx);
            Engine.SetAxis("Mouse Y", dy);
            Engine.Step(DeltaTime);
            Engine.SetAxis("Mouse X", 0);
            Engine.SetAxis("Mouse Y", 0);
            var cam = Camera.main;
            return "looked " + dx.ToString(Inv) + " " + dy.ToString(Inv) + (cam != null ? ", camera at " + cam.transform.localEulerAngles : "");
        }

        static string Drag(GameObject from, GameObject to)
        {
            // FROM may name the item itself or the slot holding it.
            var item = from;
            // When FROM has no DragHandler but has children, its first child is taken as the item,
            // letting a slot's path stand for its item.
            if (from.GetComponent<DragHandler>() == null && from.transform.childCount > 0) item = from.transform.GetChild(0).gameObject;
            Engine.Drag(item, to);
            // "item &&" uses the engine's object truth test, so an item destroyed during the drag
            // reports "(nothing)".
            return "dragged " + item.name + " onto " + to.name + "; now under " + (item && item.transform.parent ? item.transform.parent.name : "(nothing)");
        }

        static string Quit()
        {
            // Scripts get OnApplicationPause(true) before Engine.Quit; Quitted is set last, which
            // ends the input loop and any running wait.
            Engine.SendApplicationMessage("OnApplicationPause", true);
            Engine.Quit();
            Quitted = true;
            return "quit: paused, quit sent, prefs saved to " + Engine.PrefsPath;
        }

        /// <summary>
        /// A start as a new run of the program has it: the engine emptied (Engine.Reset), the prefs
        /// read again from prefsPath (or the current prefs file), the game's static fields as a new
        /// process has them, scene 0 registered, built and woken (Start runs at the first frame).
        /// A test calls it twice on one prefs file for a restart.
        /// </summary>
        public static void Start(string prefsPath = null)
        {
            Engine.Reset();
            // A null prefsPath keeps the path already set on the engine.
            Engine.PrefsPath = prefsPath ?? Engine.PrefsPath;
            // These statics outlive a scene load, so each is put back to its starting value here;
            // one left out would carry over into the next start.
            Hook.hooking = false;
            Building.isBuilding = false;
            Cases.rollSpeed = 0;
            DragHandler.itemBeingDragged = null;
            FishingRod.fishing = false;
            Float.hookSpeed = 0;
            FloatItemSpawner.isSpawnBomb = false;
            HookLevel.lvl = 0;
            Localization.language = null;
            MessageArray.message.Clear();
            MouseLook.Sensitivity = 0.27f;
            SharkAI.health = 100;
            SharkAI.spearCount = 0;
            PlayerStats.godmod = false;
            Quitted = false;
            SceneBuilder.Register();
            Engine.LoadScene(0);
        }

        // ---- reflection: "Component.member" on an object, or on a class with PATH "static" ----

        static (object target, System.Type type, string member) Resolve(string path, string spec)
        {
            // Splits at the last dot: "SharkAI.health" gives type "SharkAI" and member "health";
            // no dot, or a dot first, is rejected.
            int dot = spec.LastIndexOf('.');
            if (dot <= 0) throw new CommandError("expected Component.member, got " + spec);
            string typeName = spec.Substring(0, dot), member = spec.Substring(dot + 1);
            if (path == "static")
            {
                var t = FindType(typeName) ?? throw new CommandError("no class " + typeName);
                // With "static" there is no target, so only static members can be read or called.
                return (null, t, member);
            }
            var go = Engine.FindPath(path) ?? throw new CommandError("no object at " + path);
            if (typeName == "GameObject") return (go, typeof(GameObject), member);
            if (typeName == "Transform") return (go.transform, go.transform.GetType(), member);
            // Matched by exact short class name, first in component order; null entries are
            // skipped.
            var c = go.GetComponents<Component>().FirstOrDefault(x => x != null && x.GetType().Name == typeName);
            if (c == null) throw new CommandError(path + " has no " + typeName);
            return (c, c.GetType(), member);
        }

        /// <summary>
        /// Searches the game's assembly, then the engine's; the first type with that short name
        /// wins, whatever its namespace.
        /// </summary>
        static System.Type FindType(string name) =>
            new[] { typeof(Inventory).Assembly, typeof(GameObject).Assembly }
                .SelectMany(asm => asm.GetTypes()).FirstOrDefault(t => t.Name == name);

        /// <summary>
        /// With DeclaredOnly, each lookup sees one class at a time; the loops below walk the base
        /// classes, which also reaches their private members.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        static string Call(string path, string spec, string[] args)
        {
            var (target, type, name) = Resolve(path, spec);
            MethodInfo m = null;
            // The first method with the right name and parameter count wins, searching from the
            // runtime type up through its base classes.
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) throw new CommandError(type.Name + " has no method " + name + " taking " + args.Length + " argument(s)");
            if (!m.IsStatic && target == null) throw new CommandError(type.Name + "." + name + " is not static: name an object");
            var ps = m.GetParameters();
            var values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) values[i] = Parse(args[i], ps[i].ParameterType);
            object r = m.Invoke(m.IsStatic ? null : target, values);
            return "called " + type.Name + "." + name + "(" + string.Join(", ", args) + ")" + (m.ReturnType == typeof(void) ? "" : " = " + Format(r));
        }

        static string Get(string path, string spec)
        {
            var (target, type, name) = Resolve(path, spec);
            // At each class level a field is tried before a property, so a field hides a
            // same-named property; indexers and write-only properties are skipped.
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    if (!f.IsStatic && target == null) throw new CommandError(spec + " is not static: name an object");
                    return spec + " = " + Format(f.GetValue(f.IsStatic ? null : target));
                }
                var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanRead && p.GetIndexParameters().Length == 0)
                {
                    if (!p.GetMethod.IsStatic && target == null) throw new CommandError(spec + " is not static: name an object");
                    return spec + " = " + Format(p.GetValue(p.GetMethod.IsStatic ? null : target));
                }
            }
            throw new CommandError(type.Name + " has no field or property " + name);
        }

        /// <summary>
        /// Turns one token into a parameter's type: strings as is, enums by name ignoring case,
        /// GameObjects and Components by scene path, other types through Convert.ChangeType ("true"
        /// for bool, "3" for int).
        /// </summary>
        static object Parse(string s, System.Type t)
        {
            try
            {
                if (t == typeof(string)) return s;
                if (t.IsEnum) return System.Enum.Parse(t, s, true);
                if (t == typeof(Vector3))
                {
                    // "(1,2,3)" loses its parentheses and splits into three floats; spaces cannot
                    // appear because the line was already split on whitespace.
                    var n = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, NumberStyles.Float, Inv)).ToArray();
                    if (n.Length != 3) throw new CommandError("a Vector3 is x,y,z: " + s);
                    return new Vector3(n[0], n[1], n[2]);
                }
                if (typeof(GameObject).IsAssignableFrom(t)) return Engine.FindPath(s) ?? throw new CommandError("no object at " + s);
                if (typeof(Component).IsAssignableFrom(t))
                    return Engine.FindPath(s)?.GetComponent(t) ?? throw new CommandError("no " + t.Name + " at " + s);
                return System.Convert.ChangeType(s, t, Inv);
            }
            catch (System.FormatException) { throw new CommandError("cannot read " + s + " as " + t.Name); }
        }

        static string Format(object v)
        {
            if (v == null) return "null";
            // Engine objects are tested before the checks below; a destroyed one tests false and
            // prints "null (destroyed)".
            if (v is Object o) return o ? o.name + " (" + v.GetType().Name + ")" : "null (destroyed)";
            // Strings are tested before IEnumerable, since a string is itself enumerable and would
            // otherwise print as a list of characters.
            if (v is string s) return "\"" + s + "\"";
            // At most three decimals: 0.27 prints "0.27" and 1/3 prints "0.333".
            if (v is float f) return f.ToString("0.###", Inv);
            if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            return System.Convert.ToString(v, Inv);
        }

        // ---- show, prefs, messages ----

        static string Show(GameObject root)
        {
            var sb = new StringBuilder();
            // Depth-first walk, two spaces of indent per level, adding any non-empty Text, any
            // Image fill below 1 and any Slider value.
            void Walk(Transform t, int depth)
            {
                var go = t.gameObject;
                sb.Append(new string(' ', depth * 2)).Append(go.name);
                if (!go.activeSelf) sb.Append(" [off]");
                var text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
                var img = go.GetComponent<Image>();
                if (img != null && img.fillAmount < 1f) sb.Append(" fill ").Append(img.fillAmount.ToString("0.00", Inv));
                var slider = go.GetComponent<Slider>();
                if (slider != null) sb.Append(" value ").Append(slider.value.ToString("0.##", Inv));
                sb.Append('\n');
                foreach (Transform c in t) Walk(c, depth + 1);
            }
            Walk(root.transform, 0);
            return sb.ToString().TrimEnd('\n');
        }

        static string Prefs()
        {
            var lines = new List<string>();
            foreach (var e in Engine.PrefsEntries)
            {
                // Strings longer than 40 characters are cut to 40 plus their full length; other
                // values go through Format.
                string value = e.Value is string str ? (str.Length > 40 ? str.Substring(0, 40) + "... (" + str.Length + " chars)" : str) : Format(e.Value);
                lines.Add(e.Key + " = " + value);
            }
            return lines.Count == 0 ? "(no prefs)" : string.Join("\n", lines);
        }

        static string Messages()
        {
            var queued = MessageArray.message;
            var shown = Object.FindObjectOfType<MessageArray>();
            // The shown text comes from the first MessageArray in the scene, from its own Text or
            // else a child's.
            var text = shown != null ? shown.GetComponent<Text>() ?? shown.GetComponentInChildren<Text>() : null;
            return "shown: \"" + (text != null ? text.text : "") + "\"\nqueued: " + (queued == null || queued.Count == 0 ? "(none)" : string.Join(" | ", queued));
        }
    }
}
