using UnityEngine;

namespace CFramework {
    /// <summary>
    /// A MonoBehaviour run by one state at a time: Update executes the current state.
    /// </summary>
    public class BaseFSMCom : MonoBehaviour {
        private BaseState currentState;

        protected virtual void Awake() {
        }

        protected virtual void Update() {
            if (currentState != null) {
                currentState.Execute();
            }
        }

        /// <summary>
        /// Exits the current state, then enters the next; Enter may change state again.
        /// </summary>
        public void ChangeState(BaseState next) {
            BaseState last = currentState;
            currentState = null;
            if (last != null) {
                last.Exit();
            }
            currentState = next;
            if (next != null) {
                next.Enter();
            }
        }

        public void StopCurrentState() {
            BaseState last = currentState;
            currentState = null;
            if (last != null) {
                last.Exit();
            }
        }

        public BaseState GetCurrentState() {
            return currentState;
        }
    }
}
