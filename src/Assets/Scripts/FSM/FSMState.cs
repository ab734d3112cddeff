/*
 * Base class for a FiniteStateMachine state. It exposes its id, Enter, a per-update Execute and
 * Exit, and gets its owner through SetEntity when registered.
 */
namespace FSM
{
    public abstract class FSMState<TEntity, TStateId>
    {
        protected TEntity _entity;

        public abstract TStateId StateID { get; }

        public abstract void Enter();

        public virtual void Execute()
        {
        }

        public virtual void Exit()
        {
        }

        internal void SetEntity(TEntity entity)
        {
            _entity = entity;
        }
    }
}
