/*
 * Holds one current state for an owner type. ChangeState calls Exit on the old state, swaps in the
 * new one, then calls its Enter. Update forwards to Execute and does nothing until a first state
 * has been set.
 */
using UnityEngine;

namespace StateMachineSample
{
    // 状態遷移マシン
    public class StateMachine<T>
    {
        // 今の状態を保存しておくところ
        private State<T> currentState;

        public StateMachine()
        {
            currentState = null;
        }

        // 今の状態を参照するためだけのプロパティ
        public State<T> CurrentState
        {
            get { return currentState; }
        }

        // 状態遷移
        public void ChangeState(State<T> state)
        {
            if (currentState != null)
            {
                currentState.Exit();
            }

            currentState = state;
            currentState.Enter();
        }

        // MonoBehaviourでいうUpdateにあたる。
        public void Update()
        {
            if (currentState != null)
            {
                currentState.Execute();
            }
        }
    }
}
