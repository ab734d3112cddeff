/*
 * Tracks the current tutorial step and a counter for each step. The tutorial counts as complete
 * only while the step is Completed.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class TutorialModule
    {
        private readonly Dictionary<TutorialStep, int> _counters = new Dictionary<TutorialStep, int>();
        private TutorialStep _step = TutorialStep.EyeСontrol;

        public TutorialStep GetStep()
        {
            return _step;
        }

        public void SetStep(TutorialStep step)
        {
            _step = step;
        }

        public bool IsTutorialCompleted()
        {
            return _step == TutorialStep.Completed;
        }

        public int GetTutorialStepCounter(TutorialStep step)
        {
            int counter;
            // A step that was never increased reads as 0 and adds no entry.
            return _counters.TryGetValue(step, out counter) ? counter : 0;
        }

        public void IncreaseTutorialStepCounter(TutorialStep step)
        {
            // The first increase stores 1, and the next stores 2.
            _counters[step] = GetTutorialStepCounter(step) + 1;
        }
    }
}
