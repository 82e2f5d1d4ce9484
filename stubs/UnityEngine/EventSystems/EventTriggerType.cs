// Stand-in for UnityEngine.EventSystems' EventTriggerType (written from its callers, not Unity's code).
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
    }
}
