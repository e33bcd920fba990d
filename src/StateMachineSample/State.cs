/*
 * Base for StateMachine states: it holds the owner it acts on and offers empty Enter, Execute and
 * Exit hooks, which subclasses override as needed.
 */
using UnityEngine;

namespace StateMachineSample
{
    public class State<T>
    {
        // どのクラスの状態かを保存しておく場所
        protected T owner;

        public State(T owner)
        {
            this.owner = owner;
        }

        // この状態になったときに呼ばれます
        public virtual void Enter()
        {
        }

        // この状態中に呼ばれます
        public virtual void Execute()
        {
        }

        // この状態から抜けるときに呼ばれます
        public virtual void Exit()
        {
        }
    }
}
