/*
 * Keeps states keyed by their StateID and gives each one the owner when it is registered.
 * ChangeState exits the old state and enters the new one, and Update runs the current state's
 * Execute.
 */
using System.Collections.Generic;

namespace FSM
{
    public class FiniteStateMachine<TEntity, TStateId>
    {
        private readonly TEntity _owner;
        private readonly Dictionary<TStateId, FSMState<TEntity, TStateId>> _states = new Dictionary<TStateId, FSMState<TEntity, TStateId>>();
        private FSMState<TEntity, TStateId> _currentState;

        public FiniteStateMachine(TEntity owner)
        {
            _owner = owner;
        }

        public void RegisterState(FSMState<TEntity, TStateId> state)
        {
            state.SetEntity(_owner);
            // Registering a state whose id is already present replaces the earlier state.
            _states[state.StateID] = state;
        }

        public void ChangeState(TStateId stateId)
        {
            // An unregistered id throws KeyNotFoundException before the current state exits, which
            // leaves the machine unchanged.
            var state = _states[stateId];
            if (_currentState != null)
            {
                _currentState.Exit();
            }
            // Changing to the id that is already current still calls Exit and then Enter on that
            // state.
            _currentState = state;
            _currentState.Enter();
        }

        public void Update()
        {
            if (_currentState != null)
            {
                _currentState.Execute();
            }
        }
    }
}
