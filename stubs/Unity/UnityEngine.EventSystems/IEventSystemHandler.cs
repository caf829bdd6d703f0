// Stand-in for UnityEngine.EventSystems.IEventSystemHandler (Unity engine): marks event receivers.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
