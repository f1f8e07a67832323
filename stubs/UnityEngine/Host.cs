// Stand-in for Unity's player loop and event system: the host's part that Unity does for the game.
// Host.Step lets game time pass; Host.Tap and Host.Drag are a player's touches.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(double at, Action action)> timers = new List<(double, Action)>();

        /// <summary>One frame: game time advances, then Start, Update, coroutines, tweens and timers run.</summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.timeAsDouble += seconds;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.Running && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.Running && b.started)) b.Send("Update");
            foreach (Coroutine c in coroutines.ToList().Where(c => c.Ready)) c.Resume();
            coroutines.RemoveAll(c => c.stopped);
            DG.Tweening.Tweener.UpdateAll(seconds);
            foreach (var timer in timers.Where(t => t.at <= Time.timeAsDouble + Epsilon).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
        }

        /// <summary>Runs the action on the host loop once that much game time has passed.</summary>
        internal static void Schedule(float seconds, Action action) => timers.Add((Time.timeAsDouble + seconds, action));

        /// <summary>A tap on the object: its Button's onClick, when a touch can reach it.</summary>
        public static bool Tap(GameObject target)
        {
            Button button = target.GetComponent<Button>();
            if (!Reaches(target) || button == null || !button.interactable) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>A drag from one object to another, in Unity's order: begin, drag, drop, end.</summary>
        public static bool Drag(GameObject from, GameObject to)
        {
            GameObject dragged = Reaches(from) ? Up(from).FirstOrDefault(g => g.GetComponent<IDragHandler>() != null) : null;
            if (dragged == null) return false;
            var eventData = new PointerEventData { pointerEnter = from };
            dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(eventData);
            dragged.GetComponent<IDragHandler>().OnDrag(eventData);
            eventData.pointerEnter = to;
            if (Reaches(to)) Up(to).Select(g => g.GetComponent<IDropHandler>()).FirstOrDefault(h => h != null)?.OnDrop(eventData);
            dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(eventData);
            return true;
        }

        /// <summary>A touch reaches an active object whose Image, if any, is enabled and a raycast target.</summary>
        static bool Reaches(GameObject target)
        {
            Image image = target.GetComponent<Image>();
            return target.activeInHierarchy && (image == null || image.enabled && image.raycastTarget);
        }

        static IEnumerable<GameObject> Up(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent) yield return t.gameObject;
        }

        /// <summary>Destroys every object and clears time, tweens, timers and saved prefs: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
            coroutines.Clear();
            timers.Clear();
            DG.Tweening.Tweener.running.Clear();
            Time.frameCount = 0;
            Time.timeAsDouble = 0;
            Camera.main = null;
            Screen.width = 1920;
            Screen.height = 1080;
            PlayerPrefs.DeleteAll();
        }
    }

    public static class Time
    {
        public static float time => (float)timeAsDouble;
        public static double timeAsDouble { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
