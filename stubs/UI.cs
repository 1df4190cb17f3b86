// Stand-in for Unity's UI, event system and scene manager: plain components the host prints and clicks;
// scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>The OnClick targets the scene sets.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Touch input: while its object is active, the host's clicks reach the buttons.</summary>
    public class EventSystem : Behaviour { }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string scene;
        public bool allowSceneActivation;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;

        internal AsyncOperation(string scene) { this.scene = scene; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's scenes: each builds its objects in code.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static AsyncOperation pending;

        public static void LoadScene(string sceneName) => pending = new AsyncOperation(sceneName) { allowSceneActivation = true };
        public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation(sceneName);

        /// <summary>At the end of a frame: replaces every scene object once activation is allowed.</summary>
        internal static void Update()
        {
            var op = pending;
            if (op == null || !op.allowSceneActivation) return;
            pending = null;
            foreach (var go in GameObject.all) go.destroyed = true;
            GameObject.all.Clear();
            Engine.invokes.Clear();
            Engine.coroutines.Clear();
            builders[op.scene]();
            op.isDone = true;
            op.progress = 1;
        }
    }
}
