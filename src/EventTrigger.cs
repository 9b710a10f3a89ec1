/*
 * An event set in the inspector and invoked by code. It sits in the global namespace, so it is the
 * EventTrigger found by files that also import UnityEngine.EventSystems.
 */
[System.Serializable]
public class EventTrigger : UnityEngine.Events.UnityEvent
{
}
