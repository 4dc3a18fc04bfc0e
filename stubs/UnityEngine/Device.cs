// Stand-in for the Unity engine: the UI holders, the Java bridge to the game's Android activity,
// WWW and the ad SDK's ADCVideoZoneType.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Transform { }

    /// <summary>
    /// Stand-in for the game's Android activity: each call is printed and recorded with its arguments.
    /// It has no ads, videos, purchases or picker of its own and never answers; the device's callbacks
    /// come only from the host, as UnitySendMessage would send them.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(className + "." + fieldName);

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")";
            calls.Add(call);
            Engine.Print("[android] " + call);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Fetches http(s) and file:// addresses for real.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;

        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            task = Fetch(url);
        }

        static Task<byte[]> Fetch(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) return Task.FromResult(File.ReadAllBytes(uri.LocalPath));
                return client.GetByteArrayAsync(uri);
            }
            catch (Exception e)
            {
                return Task.FromException<byte[]>(e);
            }
        }

        public bool isDone => task.IsCompleted;
        public byte[] bytes => task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public string error => !task.IsCompleted ? null : task.Exception?.InnerException?.Message;

        public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
    }

    public enum ADCVideoZoneType { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseRaycaster : Behaviour { }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : EventSystems.BaseRaycaster { }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public float lineSpacing = 1f;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Scrollbar : Behaviour
    {
        public class ScrollEvent : UnityEvent<float> { }

        float valueField;
        public int numberOfSteps;
        public ScrollEvent onValueChanged { get; } = new ScrollEvent();

        /// <summary>Kept in 0..1; the listeners hear each change.</summary>
        public float value
        {
            get => valueField;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == valueField) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Drags its horizontal scrollbar with the pointer pressed inside its view, as the engine's scroll view does.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public Scrollbar horizontalScrollbar;
        /// <summary>The view's size in world units around the object, and how many pixels a drag takes to run the scrollbar from 0 to 1.</summary>
        public Vector2 viewSize = new Vector2(1, 1);
        public float contentWidth = 720f;
        bool dragging;
        float startX, startValue;

        void Update()
        {
            if (Input.GetMouseButtonDown(0) && Reachable())
            {
                Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
                dragging = System.Math.Abs(p.x) <= viewSize.x / 2 && System.Math.Abs(p.y) <= viewSize.y / 2;
                startX = Input.mousePosition.x;
                startValue = horizontalScrollbar.value;
            }
            if (dragging && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
                horizontalScrollbar.value = startValue - (Input.mousePosition.x - startX) / contentWidth;
            if (Input.GetMouseButtonUp(0)) dragging = false;
        }

        /// <summary>The pointer reaches the view only while the raycasters of its canvases are on.</summary>
        bool Reachable()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null && !raycaster.enabled) return false;
            }
            return true;
        }
    }
}
