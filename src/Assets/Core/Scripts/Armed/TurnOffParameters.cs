/*
 * While its animator state runs, sets every listed bool parameter to false on each update, so none
 * of them can stay on inside that state.
 */
using UnityEngine;

public class TurnOffParameters : StateMachineBehaviour
{
    [SerializeField] string[] _parameters;

    public override void OnStateUpdate(Animator animator,
                                       AnimatorStateInfo stateInfo,
                                       int layerIndex)
    {
        for (int i = 0; i < _parameters.Length; i++)
        {
            animator.SetBool(_parameters[i], false);
        }
    }
}
