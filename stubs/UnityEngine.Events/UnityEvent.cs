// Stand-in for Unity's UnityEvent and UnityAction, written from the calls in src/.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) { listeners += call; }
        public void RemoveListener(UnityAction call) { listeners -= call; }
        public void Invoke() { if (listeners != null) listeners(); }
    }
}
