// Stand-in for Unity's event system (UnityEngine.EventSystems): the drag interfaces and pointer data
// that the game's scripts use, and the input module's drag, which example/ plays.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public GameObject pointerDrag;
        public RaycastResult pointerCurrentRaycast;
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public static class InputModule
    {
        /// <summary>Drags what is pressed onto over (which may be nothing), as Unity's input module
        /// does: OnBeginDrag and OnDrag on the dragged object, OnDrop on the first drop handler on
        /// over or its parents, then OnEndDrag unless the dragged object was destroyed meanwhile.
        /// False when nothing on pressed or its parents can be dragged.</summary>
        public static bool Drag(GameObject pressed, GameObject over)
        {
            var dragged = Handler<IDragHandler>(pressed);
            if (dragged == null) return false;
            var data = new PointerEventData
            {
                pointerDrag = dragged,
                pointerCurrentRaycast = new RaycastResult { gameObject = over },
                position = (over ?? dragged).transform.position,
            };
            dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
            dragged.GetComponent<IDragHandler>().OnDrag(data);
            Handler<IDropHandler>(over)?.GetComponent<IDropHandler>().OnDrop(data);
            if (dragged) dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
            return true;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go?.transform; t != null; t = t.parent)
                if (t.GetComponent<T>() != null) return t.gameObject;
            return null;
        }
    }
}
