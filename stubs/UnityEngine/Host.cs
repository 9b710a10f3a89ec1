/* Part of the stand-in for the Unity engine: Host, the stand-in-only API with which the player and the
   tests drive the engine (frames, screen, paths, input, pointer touches, IMGUI presses, overlaps). */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 1f / 30f;
        public static event Action<string> UrlOpened;
        public static event Action<string, bool> SoundPlayed;

        internal static void RaiseUrlOpened(string url) => UrlOpened?.Invoke(url);
        internal static void RaiseSoundPlayed(string name, bool loop) => SoundPlayed?.Invoke(name, loop);

        // One player frame, in Unity's order.
        public static void Frame()
        {
            Runtime.FinishLoading();
            Time.Advance(FrameTime);
            Runtime.StartPhase();
            Time.BeginFixed();
            while (Time.NextFixedStep())
            {
                Runtime.UpdatePhase("FixedUpdate");
                Runtime.TriggerStay();
            }
            Time.EndFixed();
            Runtime.UpdatePhase("Update");
            Runtime.CoroutinePhase();
            Runtime.InvokePhase();
            Runtime.UpdatePhase("LateUpdate");
            Runtime.GUIPhase();
            Runtime.DestroyPhase();
            Input.EndFrame();
        }
        public static void Run(float seconds)
        {
            double end = Time.s_Unscaled + seconds - 1e-6;
            while (Time.s_Unscaled < end) Frame();
        }

        public static void SetScreen(int width, int height) { Screen.s_Width = width; Screen.s_Height = height; }
        public static void SetPaths(string persistentDataPath, string streamingAssetsPath)
        {
            Application.s_PersistentDataPath = persistentDataPath;
            Application.s_StreamingAssetsPath = streamingAssetsPath;
        }
        public static void SetReachability(NetworkReachability r) => Application.s_Reachability = r;
        public static void SetAcceleration(Vector3 a) => Input.s_Acceleration = a;
        public static void SetTouches(params Touch[] touches) => Input.s_Touches = touches ?? new Touch[0];
        public static void PressKey(KeyCode key) => Input.s_KeysDown.Add(key);
        public static void SetApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Runtime.LiveBehaviours(false)) Runtime.Send(mb, "OnApplicationPause", paused, typeof(bool));
        }
        // An IMGUI Button or Toggle with this text reacts as pressed during the next OnGUI pass.
        public static void PressGUI(string text) => GUI.s_Pressed.Add(text);

        // ---- pointer input (one finger)
        static PointerEventData s_Pointer;

        static PointerEventData NewPointer(Vector2 pos)
        {
            var data = new PointerEventData(EventSystem.current) { position = pos, button = PointerEventData.InputButton.Left };
            return data;
        }
        static GameObject Hit(PointerEventData data)
        {
            var results = new List<RaycastResult>();
            EventSystem.RaycastScene(data.position, results);
            return results.Count > 0 ? results[0].gameObject : null;
        }
        static Camera EventCamera(GameObject hit)
        {
            Canvas c = hit != null ? hit.GetComponentInParent<Canvas>() : null;
            return c != null && c.worldCamera != null ? c.worldCamera : null;
        }

        public static GameObject PointerDown(Vector2 screenPos)
        {
            if (s_Pointer != null) PointerUp(s_Pointer.position);
            Input.s_MousePosition = screenPos;
            PointerEventData data = s_Pointer = NewPointer(screenPos);
            GameObject hit = Hit(data);
            data.pressEventCamera = EventCamera(hit);
            data.eligibleForClick = true;
            if (hit != null)
            {
                GameObject press = ExecuteEvents.ExecuteHierarchy(hit, data, ExecuteEvents.pointerDownHandler);
                if (press == null) press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                data.pointerPress = press;
                data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(hit);
                if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            }
            return hit;
        }

        public static GameObject PointerUp(Vector2 screenPos)
        {
            PointerEventData data = s_Pointer;
            if (data == null) { PointerDown(screenPos); data = s_Pointer; }
            s_Pointer = null;
            data.delta = screenPos - data.position;
            data.position = screenPos;
            Input.s_MousePosition = screenPos;
            GameObject hit = Hit(data);
            if (data.pointerPress != null) ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = hit != null ? ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit) : null;
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick && !data.dragging)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            if (data.pointerDrag != null && data.dragging)
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.dragging = false;
            data.pointerDrag = null;
            return hit;
        }

        public static GameObject Click(Vector2 screenPos)
        {
            GameObject hit = PointerDown(screenPos);
            PointerUp(screenPos);
            Frame();
            return hit;
        }

        public static GameObject Drag(Vector2 from, Vector2 delta, int steps = 10)
        {
            if (steps < 1) steps = 1;
            GameObject hit = PointerDown(from);
            PointerEventData data = s_Pointer;
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                Vector2 pos = from + delta * ((float)i / steps);
                data.delta = pos - data.position;
                data.position = pos;
                Input.s_MousePosition = pos;
                if (data.pointerDrag != null)
                {
                    // The drag begins on the first movement step, however short. Unity's input
                    // module waits until the pointer has moved past the EventSystem drag
                    // threshold, so a very small delta would stay a click there.
                    if (i == 1)
                    {
                        data.dragging = true;
                        data.eligibleForClick = false;
                        ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                    }
                    if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                }
                else data.eligibleForClick = false;
                Frame();
            }
            if (s_Pointer == data) PointerUp(from + delta);
            Frame();
            return hit;
        }

        public static Vector2 ScreenCenter(RectTransform rt) => rt.TransformPoint(rt.rect.center);

        // ---- 2D overlaps (no physics simulation)
        public static void BeginOverlap(Collider2D a, Collider2D b)
        {
            if (IsOverlapping(a, b)) return;
            Runtime.s_Overlaps.Add((a, b));
            Runtime.SendTrigger(a, "OnTriggerEnter2D", b);
            Runtime.SendTrigger(b, "OnTriggerEnter2D", a);
        }
        public static void EndOverlap(Collider2D a, Collider2D b)
        {
            if (Runtime.s_Overlaps.RemoveAll(o => (o.a == (object)a && o.b == (object)b) || (o.a == (object)b && o.b == (object)a)) == 0) return;
            Runtime.SendTrigger(a, "OnTriggerExit2D", b);
            Runtime.SendTrigger(b, "OnTriggerExit2D", a);
        }
        public static bool IsOverlapping(Collider2D a, Collider2D b) =>
            Runtime.s_Overlaps.Exists(o => (o.a == (object)a && o.b == (object)b) || (o.a == (object)b && o.b == (object)a));
    }
}
