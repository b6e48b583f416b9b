/*
 * A plain stand-in for Unity's UnityEngine.Events namespace, not Unity itself: the callbacks that
 * buttons and scene loads hand on.
 */
namespace UnityEngine.Events {

    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent {
        private UnityAction calls;

        public void AddListener(UnityAction call) {
            calls += call;
        }

        public void Invoke() {
            calls?.Invoke();
        }
    }
}
