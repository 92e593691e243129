// What the screen shows (visible texts, tappable items, touchable objects) and the player's taps on it.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace Host
{
    public static class Display
    {
        // Texts on active objects that are not scaled away, and the immediate-mode GUI's.
        public static IEnumerable<string> Texts() =>
            EngineHost.AllObjects().Where(go => go.activeInHierarchy && Seen(go.transform)).SelectMany(go =>
                go.GetComponents<TMP_Text>().Where(t => t.enabled && t.alpha > 0).Select(t => t.text)
                    .Concat(go.GetComponents<tk2dTextMesh>().Where(t => t.enabled).Select(t => t.text)))
                .Concat(GUI.Texts).Where(t => !string.IsNullOrEmpty(t));

        // Items on active objects, in some camera's view (not the roulette's table while the world shows the wheel;
        // a scroll area's items count as seen, as a player scrolls them in).
        public static IEnumerable<tk2dUIItem> Tappables()
        {
            var cameras = Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
            return EngineHost.AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<tk2dUIItem>())
                .Where(item => item.enabled && (item.GetComponent<Collider>() == null || item.GetComponent<Collider>().enabled) && Seen(item.transform)
                    && (item.GetComponentInParent<tk2dUIScrollableArea>() != null || cameras.Any(c => InView(c, item.transform.position)))
                    && !HeldByTutorial(item) && !BehindPopup(item));
        }

        // An open popup's camera has a collider over the screen: taps reach only the popups (and the tutorial's, above it).
        private static bool BehindPopup(tk2dUIItem item)
        {
            Zenject.ProjectContext.Instance.Container.TryResolve(typeof(PopupManager), null, out var popups);
            var manager = (PopupManager)popups;
            return manager != null && manager.IsAnyPopupsOpened && !item.transform.IsChildOf(manager.transform) && item.GetComponentInParent<Tutorial.TutorialController>() == null;
        }

        // While the tutorial's camera is on, its shadow takes every tap but those on the item a step asks for.
        private static bool HeldByTutorial(tk2dUIItem item)
        {
            Zenject.ProjectContext.Instance.Container.TryResolve(typeof(Tutorial.TutorialController), null, out var tutorial);
            var root = tutorial == null ? null : (GameObject)Build.Get(((Tutorial.TutorialController)tutorial).TutorialCamera, "_root");
            return root != null && root.activeInHierarchy && item.gameObject.layer != ClickableLayer && !item.transform.IsChildOf(root.transform);
        }

        private const int ClickableLayer = 15;

        // What a finger touches through the engine's touches, not a tk2d item (the karaoke's notes and strings): an active
        // collider in the main camera's view, by path (#n among same-named siblings) with the texts it shows.
        public static IEnumerable<(string Path, string Texts, GameObject Object)> Touchables() =>
            EngineHost.AllObjects().Where(go => go.activeInHierarchy && go.GetComponent<tk2dUIItem>() == null && Camera.main != null
                    && !go.transform.IsChildOf(Zenject.ProjectContext.Instance.transform)
                    && go.GetComponent<Collider>() is Collider c && c.enabled && !c.isTrigger && InView(Camera.main, c.bounds.center))
                .Select(go => (PathOf(go), string.Join(", ", go.GetComponentsInChildren<TMP_Text>().Where(t => t.enabled && t.alpha > 0 && t.gameObject.activeInHierarchy).Select(t => t.text)), go));

        private static bool InView(Camera camera, Vector3 world)
        {
            var v = camera.WorldToViewportPoint(world);
            return (camera.orthographic || v.z > 0) && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }

        private static string PathOf(GameObject go)
        {
            var same = go.transform.parent == null ? new[] { go } : go.transform.parent.Cast<Transform>().Select(t => t.gameObject).Where(o => o.name == go.name && o.activeInHierarchy).ToArray();
            return Build.PathOf(go.transform) + (same.Length > 1 ? "#" + (System.Array.IndexOf(same, go) + 1) : "");
        }

        private static bool Seen(Transform t) => t.lossyScale.x != 0 && t.lossyScale.y != 0;

        public static IEnumerable<string> Lines()
        {
            yield return "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            foreach (var text in Texts())
                yield return "text: " + text.Replace("\n", " ");
            foreach (var item in Tappables())
                yield return "tap: " + Build.PathOf(item.transform);
            foreach (var touchable in Touchables())
                yield return "tap: " + touchable.Path + (touchable.Texts.Length > 0 ? " (" + touchable.Texts + ")" : "");
            foreach (var caption in GUI.Buttons)
                yield return "gui button: " + caption;
            var dialog = Dialog?.Pending;
            if (dialog != null)
            {
                yield return "dialog: " + dialog.Title + ": " + dialog.Message;
                foreach (var button in dialog.Buttons)
                    yield return "dialog button: " + button.Text;
            }
        }

        // A system dialog (quit, reset) covers the screen until one of its buttons is tapped.
        private static SystemDialogService Dialog =>
            Zenject.ProjectContext.Instance.Container.TryResolve(typeof(ISystemDialogService), null, out var dialogs) ? dialogs as SystemDialogService : null;

        // The tappable item named name (or whose path ends with it), newest first.
        public static tk2dUIItem Find(string name) =>
            Tappables().Reverse().FirstOrDefault(item => item.name == name || Build.PathOf(item.transform).EndsWith("/" + name) || Build.PathOf(item.transform) == name);

        // A finger tap: it reaches the item only while the UI takes input; else an immediate-mode GUI button with that caption.
        public static bool Tap(string name)
        {
            var dialogs = Dialog;
            if (dialogs?.Pending != null)
                return dialogs.Answer(name);
            var item = Find(name);
            if (item == null && GUI.Buttons.Contains(name))
            {
                GUI.Tap(name);
                return true;
            }
            var touched = item == null ? Touchables().Reverse().FirstOrDefault(t => t.Path == name || t.Path.EndsWith("/" + name) || t.Object.name == name).Object : null;
            if (touched != null)
            {
                // a touch at its screen point: the game's own raycast finds what it hits
                var screen = Camera.main.WorldToScreenPoint(touched.GetComponent<Collider>().bounds.center);
                EngineHost.Touch(new Vector2(screen.x, screen.y), TouchPhase.Began);
                return true;
            }
            if (item == null || !tk2dUIManager.Instance.InputEnabled)
                return false;
            item.SimulateClick();
            return true;
        }
    }
}
