using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Common.Managers;
using Example.Scenes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The touch screen and the display: starts the game from its boot scene, plays frames,
    /// presses what a player would press and prints what the screen shows. Tests drive the same
    /// calls.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// Seconds of one frame (about 30 frames a second).
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Tears down any running game and starts it again from the boot scene, as launching the
        /// app does. PlayerPrefs stay as saved.
        /// </summary>
        public static void Boot()
        {
            Engine.Reset();
            GameScenes.Register();
            BootScene.Build();
        }

        /// <summary>
        /// Plays the given seconds of frames at once (no waiting).
        /// </summary>
        public static void Play(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(FrameTime);
            }
        }

        /// <summary>
        /// Plays the given seconds of frames in real time.
        /// </summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(FrameTime);
                int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                {
                    Thread.Sleep(ahead);
                }
            }
        }

        /// <summary>
        /// Touches the n-th (1-based) active element of that name: a button is clicked, a toggle
        /// flipped, a pointer handler pressed and released, a world object tapped. Plays one
        /// frame after. Returns false (and logs why) when nothing could be touched.
        /// </summary>
        public static bool Click(string name, int n = 1)
        {
            GameObject target = Find(name, n);
            if (target == null || !CanPress(target))
            {
                return false;
            }

            Button button = target.GetComponent<Button>();
            Toggle toggle = target.GetComponent<Toggle>();
            if (HasPointerHandlers(target))
            {
                PointerDown(target);
                PointerUp(target);
            }
            else if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
            }
            else if (button != null)
            {
                button.onClick.Invoke();
            }
            else
            {
                Input.TouchWorld(target);
                Engine.Step(FrameTime);
                Input.Release();
            }

            Engine.Step(FrameTime);
            return true;
        }

        /// <summary>
        /// Presses the n-th active element of that name, plays the given seconds and releases
        /// it. A button or toggle without pointer handlers is clicked once at the press.
        /// </summary>
        public static bool Hold(string name, float seconds, int n = 1)
        {
            GameObject target = Find(name, n);
            if (target == null || !CanPress(target))
            {
                return false;
            }

            if (HasPointerHandlers(target))
            {
                PointerDown(target);
                Play(seconds);
                PointerUp(target);
            }
            else if (target.GetComponent<Selectable>() != null)
            {
                Click(name, n);
                Play(seconds);
            }
            else
            {
                Input.TouchWorld(target);
                Play(seconds);
                Input.Release();
            }

            Engine.Step(FrameTime);
            return true;
        }

        /// <summary>
        /// Drags one finger from the screen centre by the given screen pixels over the given
        /// seconds: a press, a Moved touch each frame, a release.
        /// </summary>
        public static void Drag(float dx, float dy, float seconds = 0.3f)
        {
            Input.TouchWorld(null);
            Engine.Step(FrameTime);
            Vector3 start = Input.mousePosition;
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 1; i <= frames; i++)
            {
                Input.MoveTo(start + new Vector3(dx, dy, 0f) * ((float)i / frames));
                Engine.Step(FrameTime);
            }

            Input.Release();
            Engine.Step(FrameTime);
        }

        /// <summary>
        /// Sends the game to the background for the given real seconds (or, with sleep false,
        /// without waiting), then brings it back.
        /// </summary>
        public static void Pause(float seconds, bool sleep = true)
        {
            Engine.Pause(true);
            if (sleep)
            {
                Thread.Sleep((int)(seconds * 1000));
            }

            Engine.Pause(false);
            Engine.Step(FrameTime);
        }

        /// <summary>
        /// Quits as a player would, so the game saves.
        /// </summary>
        public static void Quit()
        {
            Engine.Quit();
        }

        /// <summary>
        /// The screen: the current state, the main camera, the sounds playing, then every active
        /// text, button, toggle, slider and world object a tap can land on, by its path.
        /// </summary>
        public static string ScreenText()
        {
            StringBuilder screen = new StringBuilder();
            StateMachineManager states = Manager.Get<StateMachineManager>();
            object state = states != null ? states.currentState : null;
            screen.Append("state: ").Append(state != null ? state.GetType().Name : "none").Append('\n');
            Camera camera = Camera.main;
            if (camera != null)
            {
                Vector3 p = camera.transform.position;
                screen.Append(string.Format(CultureInfo.InvariantCulture, "camera: position ({0:0.##}, {1:0.##}, {2:0.##}), size {3:0.##}\n",
                    p.x, p.y, p.z, camera.orthographicSize));
            }

            List<string> sounds = new List<string>();
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying)
                {
                    sounds.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00}", source.name, source.volume));
                }
            }

            screen.Append("playing: ").Append(sounds.Count > 0 ? string.Join(", ", sounds) : "nothing").Append('\n');

            foreach (GameObject go in ActiveObjects())
            {
                string line = Describe(go);
                if (line != null)
                {
                    screen.Append(PathOf(go)).Append(line).Append('\n');
                }
            }

            return screen.ToString();
        }

        /// <summary>
        /// The active texts under an object, "name: "text"" joined by " | ".
        /// </summary>
        public static string TextsOf(GameObject root)
        {
            // The root's own flag is left out: a screen prints its texts as it is being hidden.
            List<GameObject> objects = new List<GameObject> { root };
            for (int i = 0; i < root.transform.childCount; i++)
            {
                AddActive(root.transform.GetChild(i), objects);
            }

            List<string> texts = new List<string>();
            foreach (GameObject go in objects)
            {
                TMP_Text tmp = go.GetComponent<TMP_Text>();
                Text text = go.GetComponent<Text>();
                if (tmp != null && tmp.enabled && tmp.text.Length > 0)
                {
                    texts.Add($"{go.name} \"{tmp.text}\"");
                }
                else if (text != null && text.enabled && text.text.Length > 0)
                {
                    texts.Add($"{go.name} \"{text.text}\"");
                }
            }

            return string.Join(" | ", texts);
        }

        /// <summary>
        /// Reads one command a line until quit or the end of the input, printing answers to the
        /// output; quits the game at the end.
        /// </summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }

                if (words[0] == "quit")
                {
                    break;
                }

                try
                {
                    Command(words, output);
                }
                catch (Exception e)
                {
                    output.WriteLine("error: " + e);
                }
            }

            Quit();
        }

        private static void Command(string[] words, TextWriter output)
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words, 1, 1f));
                    break;
                case "click":
                    Click(Arg(words, 1), (int)Number(words, 2, 1f));
                    break;
                case "hold":
                    Hold(Arg(words, 1), Number(words, 2, 1f), (int)Number(words, 3, 1f));
                    break;
                case "drag":
                    Drag(Number(words, 1, 0f), Number(words, 2, 0f), Number(words, 3, 0.3f));
                    break;
                case "pause":
                    Pause(Number(words, 1, 1f));
                    break;
                case "screen":
                    output.Write(ScreenText());
                    break;
                default:
                    output.WriteLine("commands: wait S | click NAME [N] | hold NAME S [N] | drag DX DY [S] | pause S | screen | quit");
                    break;
            }
        }

        private static string Arg(string[] words, int index)
        {
            return index < words.Length ? words[index] : string.Empty;
        }

        private static float Number(string[] words, int index, float fallback)
        {
            return index < words.Length ? float.Parse(words[index], CultureInfo.InvariantCulture) : fallback;
        }

        /// <summary>
        /// The n-th (1-based) active object of that name (or a copy of a prefab of that name), in
        /// hierarchy order; null (logged) when there is none.
        /// </summary>
        public static GameObject Find(string name, int n = 1)
        {
            int seen = 0;
            foreach (GameObject go in ActiveObjects())
            {
                // A copy the game made of a prefab answers to the prefab's name too.
                if ((go.name == name || go.name == name + "(Clone)") && ++seen == n)
                {
                    return go;
                }
            }

            Console.WriteLine($"[screen] no active '{name}' #{n}");
            return null;
        }

        private static bool CanPress(GameObject target)
        {
            // An open tutorial's mask image covers the screen: only what is on the mask is touched.
            foreach (GenericTutorial tutorial in UnityEngine.Object.FindObjectsOfType<GenericTutorial>())
            {
                if (tutorial.mask.activeInHierarchy && tutorial.mask.GetComponent<Image>().enabled && !target.transform.IsChildOf(tutorial.mask.transform))
                {
                    Console.WriteLine($"[screen] '{target.name}' is covered by the tutorial");
                    return false;
                }
            }

            Selectable selectable = target.GetComponent<Selectable>();
            if (selectable != null && !selectable.interactable)
            {
                Console.WriteLine($"[screen] '{target.name}' is not interactable");
                return false;
            }

            if (selectable != null && !Visible(selectable))
            {
                Console.WriteLine($"[screen] '{target.name}' is hidden");
                return false;
            }

            if (HasPointerHandlers(target) && selectable == null && !AnyEnabledHandler(target))
            {
                Console.WriteLine($"[screen] '{target.name}' is disabled");
                return false;
            }

            return true;
        }

        private static bool AllHandlersEnabled(GameObject target)
        {
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
            {
                if (!((Behaviour)handler).enabled)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A world object a touch can land on (the camera's bounds aside).
        /// </summary>
        private static bool IsTapTarget(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            return collider != null && collider.enabled && go.GetComponentInChildren<Camera>() == null;
        }

        private static bool AnyEnabledHandler(GameObject target)
        {
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
            {
                if (((Behaviour)handler).enabled)
                {
                    return true;
                }
            }

            return target.GetComponent<IPointerDownHandler>() == null;
        }

        /// <summary>
        /// A control whose graphic is disabled is neither drawn nor touched.
        /// </summary>
        private static bool Visible(Selectable selectable)
        {
            return selectable.enabled && (selectable.targetGraphic == null || selectable.targetGraphic.enabled);
        }

        private static bool HasPointerHandlers(GameObject target)
        {
            return target.GetComponent<IPointerDownHandler>() != null || target.GetComponent<IPointerUpHandler>() != null
                || target.GetComponent<IPointerClickHandler>() != null;
        }

        private static void PointerDown(GameObject target)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
            {
                if (((Behaviour)handler).enabled)
                {
                    handler.OnPointerDown(data);
                }
            }
        }

        private static void PointerUp(GameObject target)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
            {
                handler.OnPointerUp(data);
            }

            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(data);
            }
        }

        /// <summary>
        /// Every object active in the hierarchy, roots in creation order, children depth first in
        /// sibling order.
        /// </summary>
        private static List<GameObject> ActiveObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in new List<GameObject>(Engine.AllGameObjects))
            {
                if (go != null && go.transform.parent == null)
                {
                    AddActive(go.transform, result);
                }
            }

            return result;
        }

        private static void AddActive(Transform t, List<GameObject> result)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }

            result.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                AddActive(t.GetChild(i), result);
            }
        }

        private static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }

            return path;
        }

        private static string Describe(GameObject go)
        {
            TMP_Text tmp = go.GetComponent<TMP_Text>();
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            Slider slider = go.GetComponent<Slider>();
            Selectable selectable = go.GetComponent<Selectable>();

            if (selectable != null && !Visible(selectable))
            {
                return null;
            }

            string shown = null;
            if (tmp != null && tmp.enabled)
            {
                shown = $": \"{tmp.text}\"";
            }
            else if (text != null && text.enabled)
            {
                shown = $": \"{text.text}\"";
            }

            string control = null;
            if (toggle != null)
            {
                control = toggle.isOn ? "toggle on" : "toggle off";
            }
            else if (slider != null)
            {
                control = string.Format(CultureInfo.InvariantCulture, "slider {0:0.##} of {1:0.##}..{2:0.##}", slider.value,
                    slider.minValue, slider.maxValue);
            }
            else if (button != null)
            {
                control = "button";
            }
            else if (HasPointerHandlers(go))
            {
                control = AllHandlersEnabled(go) ? "press" : "press, disabled";
            }
            else if (IsTapTarget(go))
            {
                control = "tap";
            }

            if (control != null && selectable != null && !selectable.interactable)
            {
                control += ", not interactable";
            }

            if (control == null)
            {
                return shown;
            }

            return $" [{control}]" + shown;
        }
    }
}
