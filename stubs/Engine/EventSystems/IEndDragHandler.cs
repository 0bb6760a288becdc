// Stand-in for UnityEngine.EventSystems.IEndDragHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's version extends IEventSystemHandler; this one does not.
    /// </summary>
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
