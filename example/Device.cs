/*
 * The device's side of the host, loaded once per device with that device's copy of the game: it
 * runs click, set, call and show on the device's scene and its frames on the engine's loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Device
    {
        public static void Open(PhotonServer.Server server, Action<string> log, Action quit)
        {
            PhotonNetwork.server = server;
            Engine.Log = log;
            Engine.Quit = quit;
            Engine.BuildScene = Scenes.Build;
            SceneManager.LoadScene(0);
        }

        public static void Frame(double time) => Engine.Frame(time);

        public static void Command(string line) => Engine.Run(() =>
        {
            string[] words = line.Trim().Split(' ');
            switch (words[0])
            {
                case "click":
                case "set":
                    Tap(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "call":
                    Call(words[1], words[2], words.Skip(3).ToArray());
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Debug.Log("unknown command: " + line);
                    break;
            }
        });

        // Taps a control as Unity's input would: only when it is active and interactable, its
        // Image enabled, and the nearest canvas on or above it takes input.
        static void Tap(string name, string value)
        {
            GameObject go = GameObject.Find(name);
            Selectable control = go?.GetComponent<Selectable>();
            Image image = go?.GetComponent<Image>();
            Canvas canvas = go?.GetComponentInParent<Canvas>();
            if (control == null || !control.interactable || (image != null && !image.enabled)
                || (canvas != null && !canvas.GetComponent<GraphicRaycaster>().enabled))
            {
                Debug.Log(name + " takes no tap");
                return;
            }
            switch (control)
            {
                case Button button:
                    button.onClick?.Invoke();
                    break;
                case Toggle toggle:
                    toggle.isOn = true;
                    toggle.onValueChanged?.Invoke();
                    break;
                case Slider slider:
                    slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                    slider.onValueChanged?.Invoke();
                    break;
            }
        }

        // Calls a public method on the first active component of the type (or a static one, such
        // as UnityEngine.Random InitState), converting each argument to its parameter's type.
        static void Call(string typeName, string methodName, string[] args)
        {
            Type type = typeof(fireBaseManager).Assembly.GetType(typeName);
            var method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            UnityEngine.Object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
            if (!method.IsStatic && target == null)
            {
                Debug.Log("no active " + typeName);
                return;
            }
            var parameters = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            method.Invoke(target, parameters);
        }

        static object Convert(string arg, Type type)
        {
            if (type == typeof(GameObject))
                return GameObject.Find(arg);
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.Find(arg).GetComponent(type);
            return type.IsEnum ? Enum.Parse(type, arg) : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        // One line per active object that shows something, and the pieces on each board square.
        static void Show()
        {
            foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>().Where(o => o.GetActive()))
            {
                var parts = new List<string>();
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled)
                    parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled)
                    parts.Add("image " + (image.sprite?.name ?? "none"));
                Selectable control = go.GetComponent<Selectable>();
                if (control is Slider slider)
                    parts.Add("slider " + slider.value.ToString(CultureInfo.InvariantCulture));
                else if (control != null)
                    parts.Add((control is Toggle ? "toggle " : "button ") + (control.interactable ? "on" : "off"));
                Animator animator = go.GetComponent<Animator>();
                if (animator?.lastTrigger != null)
                    parts.Add("animator " + animator.lastTrigger);
                squarProps square = go.GetComponent<squarProps>();
                var pieces = square?.pucks.Where(p => p.GetActive()).Select(p => p.name).ToList();
                if (pieces?.Count > 0)
                    parts.Add("pieces " + string.Join(" ", pieces));
                if (parts.Count > 0)
                    Debug.Log(go.name + ": " + string.Join(", ", parts));
            }
        }
    }
}
