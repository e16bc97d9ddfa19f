using System;
using UnityEngine;

namespace Assets.Scripts.Mono.Flow.Common
{
    /// <summary>
    /// One step of the game flow. The flow runs a step by enabling its object; the step ends by
    /// notifying its completion or its failure.
    /// </summary>
    public abstract class GameFlowStep : MonoBehaviour
    {
        public event Action<GameFlowStep> StepCompleted;
        public event Action<GameFlowStep, string> StepFailed;

        protected void NotifyStepComplete()
        {
            if (StepCompleted != null)
            {
                StepCompleted(this);
            }
        }

        /// <summary>
        /// The message is shown to the player; the exception, when there is one, is logged.
        /// </summary>
        protected void NotifyStepFailure(string message, Exception exception)
        {
            if (exception != null)
            {
                Debug.LogError(exception);
            }
            if (StepFailed != null)
            {
                StepFailed(this, message);
            }
        }

        /// <summary>
        /// Called by the flow once the failure has been shown.
        /// </summary>
        public virtual void OnFailure()
        {
        }
    }
}
