/*
 * Shows a preview copy of the player's character at a possible move position. SetPlayerAnimator
 * must run before Setup, because Setup reads the player's Animator to copy idle, status and guard
 * parameters onto the ghost. The ghost's Animator shares the player's controller. Show and
 * ShowAtInitialPos place and scale the ghost with different coefficients and record in
 * AtInitialPos which one ran last. A label shows the move value next to it.
 */
using Assets.Scripts.DataHolders;
using TMPro;
using UnityEngine;

namespace Assets.Scripts.Mono.Session
{
    public class GhostScript : MonoBehaviour
    {
        [SerializeField] private Transform _moveAreaRoot;
        [SerializeField] private TextMeshProUGUI _moveIndicatorText;
        [SerializeField] private float _initialPosScaleCoef;
        [SerializeField] private float _movedScaleCoef;

        private Animator _ghostAnimator;
        private Animator _playerAnimator;

        private bool _atInitialPos;


        public bool AtInitialPos => _atInitialPos;
        public bool IsActive => gameObject.activeSelf;


        private void Awake()
        {
            _ghostAnimator = GetComponent<Animator>();
        }

        public void SetPlayerAnimator(Animator playerAnimator)
        {
            _playerAnimator = playerAnimator;
            // Sharing the controller makes the parameter names copied in Setup valid on the
            // ghost's Animator.
            _ghostAnimator.runtimeAnimatorController = _playerAnimator.runtimeAnimatorController;
        }

        public void Setup(Vector3 position, Quaternion rotation, int moveValue)
        {
            ShowAtInitialPos(position);
            transform.rotation = rotation;
            // After the ghost is rotated, the move area is reset to identity world rotation, so
            // the indicator stays unturned whatever facing is passed in.
            _moveAreaRoot.rotation = Quaternion.identity;
            SetDisplayedMoveValue(moveValue);

            // Copy classStance animation params
            _ghostAnimator.SetInteger("IdleIndex", _playerAnimator.GetInteger("IdleIndex"));
            _ghostAnimator.SetInteger("Status", _playerAnimator.GetInteger("Status"));
            _ghostAnimator.SetBool("InGuard", _playerAnimator.GetBool("InGuard"));
        }

        public void Show(Vector3 position)
        {
            Show(position, _movedScaleCoef);
            // The flag is updated even when the private Show skips the move because the x position
            // did not change.
            _atInitialPos = false;
        }

        public void ShowAtInitialPos(Vector3 position)
        {
            Show(position, _initialPosScaleCoef);
            _atInitialPos = true;
        }

        public void SetDisplayedMoveValue(int moveValue)
        {
            _moveIndicatorText.text = moveValue.ToString();
        }

        private void Show(Vector3 position, float scaleFactor)
        {
            var alreadyShown = gameObject.activeSelf;

            // Only x is compared. On a ghost that is already shown, a position that differs only
            // in y or z is ignored and the sound does not replay. A hidden ghost is always placed.
            if (!Mathf.Approximately(transform.position.x, position.x) || !alreadyShown)
            {
                transform.position = position;
                transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

                SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsMovePositionSelection);

                // ChangeIdle fires only when the ghost goes from hidden to shown, not when it
                // moves while visible.
                if (!alreadyShown)
                {
                    gameObject.SetActive(true);
                    _ghostAnimator.SetTrigger("ChangeIdle");
                }
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
