// Stand-in for UnityEngine.EventSystems' BaseEventData (written from its callers, not Unity's code): what an EventTrigger entry receives.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        internal BaseEventData()
        {
        }
    }
}
