// Stand-in for the Unity host's controls, for the example and the tests only: scenes, frames,
// input, prefabs, layers, the application's pause and quit, and a full reset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Exceptions thrown by scripts, which the engine logs and survives as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>The objects of the running scenes, in the order they were made.</summary>
        public static List<GameObject> Objects() { return Engine.objects.Where(o => o.live).ToList(); }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void LoadScene(string name) { Engine.LoadScene(name); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
                Advertisement.Step();
            }
        }

        public static void KeyDown(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void KeyUp(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

        public static void TouchDown(float x)
        {
            Input.touchList.Add(new Touch { position = new Vector2(x, Screen.height / 2f), phase = TouchPhase.Began });
        }

        public static void TouchUp()
        {
            Input.touchList = Input.touchList.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList();
        }

        public static void MouseDown(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseHeld = Input.mouseDown = true;
        }

        public static void MouseUp()
        {
            Input.mouseHeld = false;
            Input.mouseUp = true;
        }

        /// <summary>Makes an object an asset: out of the scene, never updated, listed in a Resources folder if one is named.</summary>
        public static GameObject MakePrefab(GameObject go, string resourcesFolder = null)
        {
            go.isAsset = true;
            if (resourcesFolder != null)
            {
                if (!Resources.folders.ContainsKey(resourcesFolder)) Resources.folders[resourcesFolder] = new List<Object>();
                Resources.folders[resourcesFolder].Add(go);
            }
            return go;
        }

        public static void NameLayer(int layer, string name) { LayerMask.names[name] = layer; }
        public static void AdResult(ShowResult result) { Advertisement.nextResult = result; }

        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour b in Engine.objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Engine.Send(b, message, arg);
        }

        /// <summary>Unloads everything, with the messages a scene unload sends, and starts the engine anew.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToList()) go.dontDestroy = false;
            Engine.sceneToLoad = null;
            Engine.scenes["(reset)"] = () => { };
            Engine.LoadScene("(reset)");
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.toDestroy.Clear();
            Engine.scenes.Clear();
            Engine.activeScene = "";
            DG.Tweening.DOTween.tweens.Clear();
            Input.held.Clear();
            Input.touchList.Clear();
            Input.EndFrame();
            Input.mouseHeld = false;
            Time.Reset();
            Physics2D.Reset();
            PlayerPrefs.Forget();
            LayerMask.names.Clear();
            Advertisement.Reset();
            Billing.Store.Reset();
            Gizmos.drawn.Clear();
            errors.Clear();
        }
    }
}
