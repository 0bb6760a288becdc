// Stand-in for UnityEngine.EventSystems.IPointerClickHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's version extends IEventSystemHandler; this one does not.
    /// </summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
