/*
 * When its animator state is left, writes a random value from _minValue to _maxValue to the named
 * float parameter, rounded to a whole number when _isStep is set.
 */
using UnityEngine;

public class FloatRandomizer : StateMachineBehaviour
{
    [SerializeField] private string _floatName;
    [SerializeField] private float _minValue;
    [SerializeField] private float _maxValue;
    [SerializeField] private bool _isStep = true;

    public override void OnStateExit(Animator animator,
                                     AnimatorStateInfo stateInfo,
                                     int layerIndex)
    {
        float randomValue = Random.Range(_minValue, _maxValue);
        if (_isStep)
        {
            // Rounding makes the end values roughly half as likely; with 0 and 3, only draws near
            // 0 give 0, while a full unit-wide band gives 1.
            randomValue = Mathf.RoundToInt(randomValue);
        }

        animator.SetFloat(_floatName, randomValue);
    }
}
