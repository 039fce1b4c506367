// Stand-in for the player's screen and finger: lists the texts and controls on screen and sends clicks, typing and drags to objects by path.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Headless
{
    public static class HeadlessInput
    {
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (var root in HeadlessPlayer.Roots.ToList())
            {
                Describe(root.transform, lines);
            }
            return lines;
        }

        private static void Describe(Transform transform, List<string> lines)
        {
            var go = transform.gameObject;
            if (!go.activeInHierarchy || Clipped(transform))
            {
                return;
            }
            string path = HeadlessPlayer.PathOf(go);
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                lines.Add(path + ": \"" + text.text + "\"");
            }
            var tmp = go.GetComponent<TMP_Text>();
            if (tmp != null && tmp.enabled && !string.IsNullOrEmpty(tmp.text))
            {
                lines.Add(path + ": \"" + tmp.text + "\"");
            }
            var button = go.GetComponent<Button>();
            if (button != null && button.enabled)
            {
                lines.Add(path + " [button]" + (button.IsInteractable() ? "" : " (disabled)"));
            }
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.enabled)
            {
                lines.Add(path + " [toggle " + (toggle.isOn ? "on" : "off") + "]" + (toggle.IsInteractable() ? "" : " (disabled)"));
            }
            var input = go.GetComponent<InputField>();
            if (input != null && input.enabled)
            {
                lines.Add(path + " [input \"" + input.text + "\"]" + (input.IsInteractable() ? "" : " (disabled)"));
            }
            // what a finger can tap or drag besides buttons, toggles and fields (cells, drag handles)
            var handlers = go.GetComponents<MonoBehaviour>().Where(c => c.enabled && !(c is Selectable)).ToList();
            if (handlers.Any(c => c is IPointerClickHandler))
            {
                lines.Add(path + " [tap]");
            }
            if (handlers.Any(c => c is IBeginDragHandler || c is IDragHandler))
            {
                lines.Add(path + " [drag]");
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                Describe(transform.GetChild(i), lines);
            }
        }

        public static bool Click(string path)
        {
            var go = Reachable(path);
            if (go == null)
            {
                return false;
            }
            var data = NewData(go);
            var pressed = Send<IPointerDownHandler>(go, h => h.OnPointerDown(data)) ?? go;
            var clicked = Handler<IPointerClickHandler>(go);
            bool taken = clicked != null && !clicked.GetComponents<Selectable>().Any(s => !s.IsActive() || !s.IsInteractable());
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            return taken;
        }

        public static bool Type(string path, string text)
        {
            var go = Reachable(path);
            var input = go == null ? null : go.GetComponentInParent<InputField>();
            if (input == null || !input.IsActive() || !input.IsInteractable())
            {
                return false;
            }
            input.ActivateInputField();
            input.text = input.Validate(text ?? "");
            input.DeactivateInputField();
            input.onEndEdit.Invoke(input.text);
            return true;
        }

        public static bool Drag(string fromPath, string toPath)
        {
            var from = Reachable(fromPath);
            var to = HeadlessPlayer.Find(toPath);
            var dragged = from == null ? null : Handler<IDragHandler>(from) ?? Handler<IBeginDragHandler>(from);
            if (dragged == null || to == null || !to.activeInHierarchy)
            {
                return false;
            }
            const int steps = 3;
            Vector2 start = from.transform.position;
            Vector2 end = to.transform.position;
            var step = new Vector2((end.x - start.x) / steps, (end.y - start.y) / steps);
            var data = NewData(from);
            var pressed = Send<IPointerDownHandler>(from, h => h.OnPointerDown(data)) ?? from;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = to };
            data.delta = step;
            for (int i = 1; i <= steps; i++)
            {
                data.position = new Vector2(start.x + step.x * i, start.y + step.y * i);
                if (i == 1)
                {
                    Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data), false);
                }
                Send<IDragHandler>(dragged, h => h.OnDrag(data), false);
            }
            Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data), false);
            Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data), false);
            return true;
        }

        // The object at the path, when it is on screen and a click can reach it (its canvas's raycaster on, no canvas group letting rays through, not clipped).
        private static GameObject Reachable(string path)
        {
            var go = HeadlessPlayer.Find(path);
            if (go == null || !go.activeInHierarchy)
            {
                return null;
            }
            var raycaster = go.GetComponentInParent<GraphicRaycaster>();
            if (raycaster != null && !raycaster.enabled)
            {
                return null;
            }
            for (var t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if ((group != null && !group.blocksRaycasts) || Clipped(t))
                {
                    return null;
                }
            }
            return go;
        }

        // A page of a scroll view with a RectMask2D (a child of its content) that lies wholly outside the view, as the mask hides it.
        private static bool Clipped(Transform page)
        {
            var content = page.parent;
            var scroll = content == null || content.parent == null ? null : content.parent.GetComponent<ScrollRect>();
            if (scroll == null || scroll.GetComponent<RectMask2D>() == null || scroll.content != content)
            {
                return false;
            }
            var view = ((RectTransform)scroll.transform).rect;
            var rect = ((RectTransform)page).rect;
            float min = content.localPosition.x + page.localPosition.x + rect.x;
            return min >= view.x + view.width || min + rect.width <= view.x;
        }

        private static PointerEventData NewData(GameObject go)
        {
            return new PointerEventData(EventSystem.current)
            {
                position = go.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = go }
            };
        }

        // The object itself or its nearest parent having a live handler of the kind, as Unity's event system picks it.
        private static GameObject Handler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Any())
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static IEnumerable<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            return go.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.enabled)).Cast<T>().ToList();
        }

        private static GameObject Send<T>(GameObject go, System.Action<T> send, bool upwards = true) where T : class, IEventSystemHandler
        {
            var target = upwards ? Handler<T>(go) : go;
            if (target != null)
            {
                foreach (var handler in Handlers<T>(target))
                {
                    send(handler);
                }
            }
            return target;
        }
    }
}
