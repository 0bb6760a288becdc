// Stand-in for UnityEngine.EventSystems.IBeginDragHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's version extends IEventSystemHandler; this one does not.
    /// </summary>
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
