using Assets.Scripts.Localization;
using Assets.Scripts.Mono.Common;
using UnityEngine;

namespace Assets.Scripts.Mono.Flow.Common
{
    /// <summary>
    /// Runs its steps in order, each once the one before has completed. A failed step's message is
    /// shown in a popup, the step's OnFailure is called and the flow stops there.
    /// </summary>
    public class GameFlow : MonoBehaviour
    {
        [SerializeField]
        private GameFlowStep[] _steps;

        private int _currentStep = -1;

        void Start()
        {
            StartNextStep();
        }

        private void StartNextStep()
        {
            _currentStep++;
            if (_currentStep < _steps.Length)
            {
                GameFlowStep step = _steps[_currentStep];
                step.StepCompleted += StepCompletedHandler;
                step.StepFailed += StepFailedHandler;
                step.gameObject.SetActive(true);
            }
        }

        private void EndStep(GameFlowStep step)
        {
            step.StepCompleted -= StepCompletedHandler;
            step.StepFailed -= StepFailedHandler;
            step.gameObject.SetActive(false);
        }

        private void StepCompletedHandler(GameFlowStep step)
        {
            Debug.Log("[GameFlow] " + step.name + " completed");
            EndStep(step);
            StartNextStep();
        }

        private void StepFailedHandler(GameFlowStep step, string message)
        {
            Debug.Log("[GameFlow] " + step.name + " failed");
            EndStep(step);
            GenericPopup.OpenPopup(Strings.Get(StringID.ERROR_TITLE_ERROR), message, EPopupType.Alert);
            step.OnFailure();
        }
    }
}
