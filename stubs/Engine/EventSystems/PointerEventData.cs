// Stand-in for UnityEngine.EventSystems.PointerEventData.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's derives from BaseEventData and has many more members.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }
}
