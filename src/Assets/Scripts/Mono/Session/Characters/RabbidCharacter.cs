/*
 * Drives one rabbid's on-screen behaviour: it turns gameplay requests into Animator parameters and
 * triggers, iTween moves and rotations, particle effects, sounds and touch input. Many requests
 * store a GraphicEvent, and the code calls OnEventDone on it when the matching animation, tween or
 * effect ends. Animation-end callbacks from the Animator's state behaviours also update
 * _readyForAction, which controls whether idle and status changes trigger at once. Once MarkAsDead
 * clears _isAlive, most triggers are dropped. The lose, end-game and waiting paths still set their
 * triggers directly. Collider and press gesture stay off until EnableInputInteractions turns them
 * on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.DataHolders;
using Assets.Scripts.GameplayActions;
using Assets.Scripts.GraphicEvents;
using Assets.Scripts.Mono.AssetsLoading;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.Mono.Session.Cards.CardModules;
using UnityEngine;
using UnityEngine.Events;
using TouchScript.Gestures;
using Assets.Scripts.EventsHandlers;
using Assets.Scripts.Mono.FX;

namespace Assets.Scripts.Mono.Session.Characters
{
    public class RabbidCharacter : MonoBehaviour {

        /// <summary>
        /// Names of Animator parameters; the animator controller must define parameters with these
        /// exact names.
        /// </summary>
        public const string IdleIndexKey = "IdleIndex";

        public const string StatusIndexKey = "Status";

        public const string ChangeIdleKey = "ChangeIdle";

        private const string WeaponTypeKey = "WeaponType";

        private const string AttackKey = "Attack";

        private const string HitKey = "Hit";

        private const string HitBackKey = "HitBack";

        private const string HitBlockKey = "HitBlock";

        private const string HitIndexKey = "HitIndex";

        private const string SummoningKey = "Summoning";

        private const string HealKey = "Heal";

        private const string WaitingKey = "Waiting";

        private const string WinKey = "Win";

        private const string LoseKey = "Lose";

        private const string SuicideKey = "Suicide";

        public const string InGuardKey = "InGuard";

        private const string GroundedKey = "Grounded";

        private const string XpKey = "XP";

        private const string RewardKey = "Reward";

        private const string DirectionFactorKey = "DirectionFactor";

        /// <summary>
        /// Upper bounds of the random HitIndex picked for low hits (1..5) and back hits (1..3).
        /// </summary>
        private const int HitLowAnimCount = 5;

        private const int HitBackAnimCount = 3;

        public CharacterClassType RabbidClass;

        public Transform WeaponHelper;

        public Transform HeadHelper;

        public Renderer Costume;

        public Material AlternateMaterial;

        public float PositionOffset = 20f;

        private Collider _collider;

        PressGesture _pressGesture;

        private Animator _animator;

        /// <summary>
        /// Signed horizontal facing. It scales PositionOffset along x and is mirrored into the
        /// animator's DirectionFactor parameter.
        /// </summary>
        private int _directionFactor;

        private GameObject _currentWeapon;

        private FX_Status _statusFx;

        /// <summary>
        /// Event finished by the next animation-end callback, whichever animation that is.
        /// </summary>
        private GraphicEvent _pendingGraphicEvent;

        private GameObject _moveSmokeFx;

        private GameObject _teleportSmokeFx;

        private GameObject _guardFx;

        private Renderer[] _rabbidRenderers;

        private Renderer[] _weaponRenderers;

        private int _currentPosition;

        /// <summary>
        /// Cleared when an attack, hit or lose starts. Set again when the Hit, AttackEnd or Lose
        /// animation ends. While false, idle and status changes only store their parameter.
        /// </summary>
        private bool _readyForAction;

        private bool _isAlive;

        public Animator RabbidAnimator {
            get {
                return _animator;
            }
        }

        public bool IsHighlighted { get; private set; }

        public int DirectionFactor {
            get {
                return _directionFactor;
            }
        }

        public int CurrentPosition {
            get {
                return _currentPosition;
            }
            set {
                _currentPosition = value;
            }
        }

        /// <summary>
        /// A negative factor means facing right, e.g. factor -1 gives true.
        /// </summary>
        public bool ToRight {
            get {
                return _directionFactor < 0;
            }
        }

        public bool IsReadyForAction {
            get {
                return _readyForAction;
            }
        }

        public bool IsAlive {
            get {
                return _isAlive;
            }
        }

        /// <summary>
        /// Reads the animator's Grounded parameter, which SetLoseAnimatorState forces to true.
        /// </summary>
        public bool IsGrounded {
            get {
                return _animator.GetBool(GroundedKey);
            }
        }

        private void Awake() {
            _collider = GetComponent<Collider>();

            // Input stays off until EnableInputInteractions(true). Its state check relies on the
            // collider starting disabled so that the first call subscribes.
            _collider.enabled = false;

            _pressGesture = GetComponent<PressGesture>();
            _pressGesture.enabled = false;

            _readyForAction = true;
            _isAlive = true;

            _animator = GetComponent<Animator>();
            if (null != _animator) {
                RabbidAnimatorStateBehaviour[] animationHandlers = _animator.GetBehaviours<RabbidAnimatorStateBehaviour>();
                if (null != animationHandlers) {
                    for (int i = 0; i < animationHandlers.Length; ++i) {
                        // Every state behaviour reports animation ends here, which is how pending
                        // events get completed.
                        animationHandlers[i].RegisterAnimationEndedHandler(RabbidAnimationEndedHandler);
                    }
                }
            } else {
                Debug.LogError(name + " has no Animator component!", gameObject);
            }

            // Captured before weapons and effects are created. Weapon renderers are therefore
            // tracked separately, and these effect objects are not included.
            _rabbidRenderers = gameObject.GetComponentsInChildren<Renderer>();
        }

        void Start() {
            _moveSmokeFx = InstantiateFx(AssetLoadingUtilities.LoadFxPrefab("FX_Move_Smoke"), transform);
            // Teleport smoke hangs from the rabbid's parent, not the rabbid itself, so
            // LaunchTeleportFx must place it before each use.
            _teleportSmokeFx = InstantiateFx(AssetLoadingUtilities.LoadFxPrefab("FX_Teleport_Smoke"), transform.parent);
            _guardFx = InstantiateFx(AssetLoadingUtilities.LoadFxPrefab("FX_Guard"), transform);
            _guardFx.transform.localRotation = Quaternion.identity;

            //initialize sound
            SoundManager.Instance.SetSwitch("RabbidsType",RabbidClass.ToString(),gameObject);

        }

        private GameObject InstantiateFx(GameObject prefab, Transform fxParent) {
            GameObject fx = UnityEngine.Object.Instantiate(prefab);
            fx.transform.SetParentAsOrigin(fxParent);
            fx.SetActive(false);
            return fx;
        }

        public void PlaySpecificIdleAnimation(int animationIndex) {
            // The index is always stored. The ChangeIdle trigger fires only when the rabbid is
            // ready and alive.
            _animator.SetInteger(IdleIndexKey, animationIndex);
            if (_readyForAction) {
                TriggerAnimationIfAlive(ChangeIdleKey);
            }
        }

        public void PlayAttackAnimation(GraphicEvent graphicEvent, VisualDamageType damageType, bool attackHigh) {
            // A high attack always uses weapon type 0; otherwise the damage type's numeric value
            // is used.
            int weaponType = attackHigh ? 0 : (int) damageType;
            _animator.SetInteger(WeaponTypeKey, weaponType);
            TriggerAnimationIfAlive(AttackKey);
            // Stored after triggering; the AttackStart end callback later completes it.
            _pendingGraphicEvent = graphicEvent;
            _readyForAction = false;
        }

        public void PlayHitAnimation(bool block, bool back, bool high) {
            // Back hits pick 1..3. Unblocked low hits pick 1..5, since Random.Range on ints
            // excludes the max. Blocked or high front hits use 0.
            int hitIndex = 0;
            if (back) {
                hitIndex = UnityEngine.Random.Range(1, HitBackAnimCount + 1);
            } else if (!block && !high) {
                hitIndex = UnityEngine.Random.Range(1, HitLowAnimCount + 1);
            }

            _animator.SetBool(HitBlockKey, block);
            _animator.SetBool(HitBackKey, back);
            _animator.SetInteger(HitIndexKey, hitIndex);
            TriggerAnimationIfAlive(HitKey);
            _readyForAction = false;
        }

        public void PlayHitLoseAnimation(bool hitBack) {

            SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsLoose,gameObject);

            _animator.SetBool(HitBackKey, hitBack);
            // Suicide flag false marks this as a lose caused by a hit.
            SetLoseAnimatorState(false);
        }

        public void PlaySuicideAnimation() {
            _animator.SetBool(HitBackKey, false);
            SetLoseAnimatorState(true);
        }

        public void PlayCardPlayedAnimation(bool trap, GraphicEvent graphicEvent) {
            //play sound
            SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsCardPlayedFX,gameObject);

            // A non-heal summoning animation. Its end callback completes the stored event.
            PlaySummoningAnimation(false);
            _pendingGraphicEvent = graphicEvent;


        }

        public void PlayHealAnimation() {
            PlaySummoningAnimation(true);
        }

        public void PlayEndGameHappinessAnimation() {
            // Triggers are set directly, so dead rabbids still play the Lose animation here.
            if (_isAlive) {
                _animator.SetTrigger(WinKey);
            } else {
                _animator.SetTrigger(LoseKey);
            }
        }

        public void PlayWinAnimation(GraphicEvent graphicEvent) {
            SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsWin,gameObject);
            // Status is cleared first so the win animation is not mixed with a status idle.
            _animator.SetInteger(StatusIndexKey, 0);
            TriggerAnimationIfAlive(WinKey);
            _pendingGraphicEvent = graphicEvent;
        }

        public void PlayStatusAnimation(CharacterStatus status) {
            _animator.SetInteger(StatusIndexKey, (int) status);
            if (_readyForAction) {
                TriggerAnimationIfAlive(ChangeIdleKey);
            }
        }

        public void PlayWaitingAnimation(bool loop) {
            // Waiting is -1 for a looping wait and 1 for a single one, and it reuses the Summoning
            // trigger.
            _animator.SetInteger(WaitingKey, loop ? -1 : 1);
            _animator.SetTrigger(SummoningKey);
        }

        public void StopWaitingAnimation() {
            // Drops any pending Summoning trigger before returning to idle, even when the rabbid
            // is dead.
            _animator.ResetTrigger(SummoningKey);
            _animator.SetInteger(WaitingKey, 0);
            _animator.SetTrigger(ChangeIdleKey);
        }

        public void SetInXp(){
            _animator.SetBool(XpKey, true);
            _animator.SetBool(RewardKey, false);
            _animator.SetInteger(IdleIndexKey, 0);
        }

        public void SetInReward(){
            _animator.SetBool(XpKey, false);
            _animator.SetBool(RewardKey, true);
            _animator.SetInteger(IdleIndexKey, 0);
        }

        /// <summary>
        /// Clears idle, status, hit, guard and block parameters and forces Grounded. It sets Hit
        /// directly rather than through TriggerAnimationIfAlive, so the lose animation plays even
        /// after MarkAsDead.
        /// </summary>
        private void SetLoseAnimatorState(bool suicide) {
            _animator.SetInteger(StatusIndexKey, 0);
            _animator.SetInteger(IdleIndexKey, 0);
            _animator.SetInteger(HitIndexKey, 0);
            _animator.SetBool(InGuardKey, false);
            _animator.SetBool(SuicideKey, suicide);
            _animator.SetBool(GroundedKey, true);
            _animator.SetBool(HitBlockKey, false);
            _animator.SetTrigger(HitKey);
            _readyForAction = false;
        }

        private void PlaySummoningAnimation(bool heal) {
            _animator.SetBool(HealKey, heal);
            // Waiting is zeroed so the Summoning trigger plays the card or heal variant, not a
            // wait.
            _animator.SetInteger(WaitingKey, 0);
            TriggerAnimationIfAlive(SummoningKey);
        }

        private void TriggerAnimationIfAlive(string triggerName) {
            if (_isAlive) {
                _animator.SetTrigger(triggerName);
            }
        }

        private void RabbidAnimationBeganHandler(RabbidAnimation rabbidAnimation) {
            switch (rabbidAnimation) {
                case RabbidAnimation.Idle:
                    _readyForAction = true;
                    break;
            }
        }

        /// <summary>
        /// After handling the state change, it completes and clears any pending event. Every
        /// animation end, Idle included, finishes the stored event.
        /// </summary>
        private void RabbidAnimationEndedHandler(RabbidAnimation rabbidAnimation) {
            switch (rabbidAnimation) {
                case RabbidAnimation.AttackStart:
                    OnAttackStartAnimationEnd();
                    break;
                case RabbidAnimation.Hit:
                case RabbidAnimation.AttackEnd:
                case RabbidAnimation.Lose:
                    _readyForAction = true;
                    break;
                case RabbidAnimation.Idle:
                    _readyForAction = false;
                    break;
            }
            if (_pendingGraphicEvent != null)
                _pendingGraphicEvent.OnEventDone();
            _pendingGraphicEvent = null;
        }

        private void OnAttackStartAnimationEnd(){
            // The attack counts as direct when the animator's HitIndex is 0 and HitBlock is false;
            // otherwise one of the parry sounds is chosen.
            bool attackDirect = _animator.GetInteger(HitIndexKey) == 0 && !_animator.GetBool(HitBlockKey) ;
            bool attackHigh = false;
            GameSound attackSound  = attackDirect?(attackHigh?GameSound.GamesessionRabbidsAttackHigh:GameSound.GameSessionRabbidsAttackLow):(attackHigh?GameSound.GameSessionRabbidsAttackParryHigh:GameSound.GameSessionRabbidsAttackParryLow);

            SoundManager.Instance.PlaySound(attackSound,gameObject);

        }

        public void DetachWeapon() {
            if (null != _currentWeapon) {
                // Unity defers Destroy to the end of the frame. The references are cleared now so
                // later code sees no weapon.
                Destroy(_currentWeapon);
            }
            _currentWeapon = null;
            _weaponRenderers = null;
        }

        public void AttachWeapon(GameObject weaponPrefab) {
            // Only one weapon is kept: the old one is destroyed first.
            DetachWeapon();

            _currentWeapon = Instantiate(weaponPrefab);
            if (null != _currentWeapon) {
                // Placed exactly on the weapon helper with a local identity transform.
                _currentWeapon.transform.parent = WeaponHelper;
                _currentWeapon.transform.localPosition = Vector3.zero;
                _currentWeapon.transform.localRotation = Quaternion.identity;
                _currentWeapon.transform.localScale = Vector3.one;
                _weaponRenderers = _currentWeapon.GetComponentsInChildren<Renderer>();
            }
        }

        public void Highlight(bool on) {
            // Tints every renderer under the parent, so the whole tile and its siblings change
            // colour, not just the rabbid.
            Renderer[] tileRenderers = transform.parent.GetComponentsInChildren<Renderer>();
            Color newColor = on ? Color.green : Color.white;

            foreach (Renderer ren in tileRenderers) {
                foreach (Material mat in ren.materials) {
                    mat.SetColor("_Color", newColor);
                }
            }

            IsHighlighted = on;
        }

        public void ActivateRenderers(bool on) {
            for (int i = 0; i < _rabbidRenderers.Length; ++i) {
                _rabbidRenderers[i].enabled = on;
            }

            if (_weaponRenderers != null) {
                for (int i = 0; i < _weaponRenderers.Length; ++i) {
                    _weaponRenderers[i].enabled = on;
                }
            }

            // Only the guard effect's first child is toggled. The on/off state set by
            // ActivateGuardFx itself is left alone.
            if (_guardFx.transform.childCount > 0) {
                Transform child = _guardFx.transform.GetChild(0);
                child.gameObject.SetActive(on);
            }
        }

        public void SetDirectionFactor(int factor) {
            _directionFactor = factor;
            _animator.SetInteger(DirectionFactorKey, factor);
        }

        public void InitPosition(Vector3 position) {
            // Example: PositionOffset 20 and factor -1 put the rabbid 20 units to the left of the
            // given point on x.
            transform.position = position + new Vector3(PositionOffset * _directionFactor, 0, 0);
        }

        public void SetAlternatMaterial() {
            Costume.GetComponent<Renderer>().material = AlternateMaterial;
        }

        private IEnumerator CoWaitForParticlesEnd(GameObject fx, UnityAction<GraphicEvent> callbackFunction, GraphicEvent callbackParameter) {
            fx.SetActive(true);

            // Only the first particle system found is awaited. Without one, the object is switched
            // off and the callback runs in the same frame.
            ParticleSystem particleSys = fx.GetComponentInChildren<ParticleSystem>();
            if (null != particleSys) {
                particleSys.Play();
                while (particleSys.isPlaying) {
                    yield return null;
                }
            }

            fx.SetActive(false);

            if (null != callbackFunction) {
                callbackFunction(callbackParameter);
            }
        }

        public void EnableInputInteractions(bool on) {
            // The state check prevents adding the touch handler twice or removing it when it was
            // never added.
            if (_collider.enabled != on) {
                _collider.enabled = on;
                _pressGesture.enabled = on;
                if (on) {
                    _pressGesture.Pressed += RabbidTouchedHandler;
                } else {
                    _pressGesture.Pressed -= RabbidTouchedHandler;
                }
            }
        }

        public void MarkAsDead() {
            _isAlive = false;
            // Drops a queued idle change. Later triggers that go through TriggerAnimationIfAlive
            // are ignored.
            _animator.ResetTrigger(ChangeIdleKey);
        }

        public void LaunchMoveFx() {
            LaunchFx(_moveSmokeFx, null, null);
        }

        public void LaunchTeleportFx(GraphicEvent graphicEvent)
        {
            _teleportSmokeFx.transform.position = transform.position;
            LaunchFx(_teleportSmokeFx, OnRabbidTeleportFXEnded, graphicEvent);
        }

        private void LaunchFx(GameObject fxObject, UnityAction<GraphicEvent> callbackFunction, GraphicEvent callbackParameter) {
            fxObject.SetActive(true);
            StartCoroutine(CoWaitForParticlesEnd(fxObject, callbackFunction, callbackParameter));
        }

        private void OnRabbidTeleportFXEnded(GraphicEvent graphicEvent)
        {
            graphicEvent.OnEventDone();
        }

        public void Move(GraphicEvent graphicEvent, Vector3 position) {

            SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsMove,gameObject);

            Hashtable iTweenParams = new Hashtable();
            // The tween target includes the facing offset, matching InitPosition and Teleport.
            iTweenParams.Add("position", position + new Vector3(PositionOffset * _directionFactor, 0, 0));
            iTweenParams.Add("time", 0.5f);
            iTweenParams.Add("easetype", iTween.EaseType.easeOutBack);
            if (graphicEvent != null) {
                // iTween calls this method by name on the moved object. Without an event, no
                // completion callback is registered.
                iTweenParams.Add("oncomplete", "OnRabbidMoveAnimationEnd");
                iTweenParams.Add("oncompleteparams", graphicEvent);
            }
            iTween.MoveTo(gameObject, iTweenParams);
        }

        public void Teleport(Vector3 position) {
            transform.position = position + new Vector3(PositionOffset * _directionFactor, 0, 0);
        }

        public void Rotate(GraphicEvent graphicEvent) {
            // The factor is flipped before the offset move, so LaunchRotationOffset shifts by
            // twice the new offset. Example: offset 20, factor 1 to -1. The position goes from
            // base+20 to base+20-40 = base-20, which is where InitPosition would place a rabbid
            // with factor -1.
            SetDirectionFactor(_directionFactor * -1);

            LaunchRotationOffset();

            Hashtable iTweenParams = new Hashtable();
            // iTween RotateBy amounts are fractions of a full turn, so 0.5 is a half turn.
            iTweenParams.Add("amount", Vector3.up * 0.5f);
            iTweenParams.Add("time", 0.8f);
            iTweenParams.Add("oncomplete", "OnRabbidAnimationEnd");
            iTweenParams.Add("oncompleteparams", graphicEvent);
            iTweenParams.Add("oncompletetarget", gameObject);
            iTween.RotateBy(gameObject, iTweenParams);
        }

        private void LaunchRotationOffset() {
            Hashtable iTweenParams = new Hashtable();
            iTweenParams.Add("position", transform.position + new Vector3(PositionOffset * _directionFactor * 2, 0, 0));
            iTweenParams.Add("time", 0.8f);
            iTween.MoveTo(gameObject, iTweenParams);
        }

        public void FaceTo(Vector3 position) {
            // Angle between the rabbid's backward direction and the target, in degrees.
            Vector3 dirToTarget = -transform.forward;
            Vector3 targetPosition = Vector3.Normalize(position - transform.position);
            float angle = Vector3.Angle(dirToTarget, targetPosition);

            SetDirectionFactor(_directionFactor * -1);

            Hashtable iTweenParams = new Hashtable();
            // Degrees are turned into turns for iTween. Example: 90 degrees gives 0.25, signed by
            // the already flipped factor.
            iTweenParams.Add("amount", Vector3.up * (angle / 360) * _directionFactor);
            iTweenParams.Add("time", 0.8f);
            iTween.RotateBy(gameObject, iTweenParams);
        }

        private void OnRabbidAnimationEnd(GraphicEvent graphicEvent) {
            graphicEvent.OnEventDone();
        }

        private void OnRabbidMoveAnimationEnd(GraphicEvent graphicEvent) {
            AnimationEventsHandler.OnRabbidMoveAnimationEnded(graphicEvent);
            graphicEvent.OnEventDone();
        }

        public void ActivateGuardFx(bool on) {
            _guardFx.SetActive(on);
        }

        public CharacterStatus GetCurrentStatus() {

            CharacterStatus currentStatus = CharacterStatus.None;

            // With no status effect present, the status is None.
            if (_statusFx != null) {
                currentStatus = _statusFx.Status;
            } 

            return currentStatus;
        }

        /// <summary>
        /// Stops all status fx.
        /// </summary>
        public void StopStatusFxs() {
            if (_statusFx != null) {
                // Handlers are removed before the effect is destroyed.
                _statusFx.LongPress.LongPressed -= StatusLongPressed;
                _statusFx.Release.Released -= StatusReleased;

                Destroy(_statusFx.gameObject);
            }


        }

        /// <summary>
        /// Plays the status fx.
        /// </summary>
        /// <param name="status">Status.</param>
        public void PlayStatusFx(CharacterStatus status) {

            //play sound based on status
            Transform parent = transform;
            switch(status){
                case CharacterStatus.Confused:
                    // The confused effect sits on the head helper. Other statuses attach to the
                    // rabbid root.
                    parent = HeadHelper;
                    SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsStateStun,gameObject);
                    break;
                case CharacterStatus.Poisoned:
                    SoundManager.Instance.PlaySound(GameSound.GameSessionRabbidsGetPoisoned,gameObject);
                    break;
                case CharacterStatus.Moonsicked:
                    SoundManager.Instance.PlaySound(GameSound.GamesessionRabbidsMoonsick,gameObject);
                    break;
            }

            FX_Status fxStatus = AssetLoadingUtilities.LoadStatusFxPrefab(status);

            if(fxStatus != null) {
                _statusFx = Instantiate(fxStatus);
                _statusFx.Play();

                _statusFx.transform.SetParent(parent);
                _statusFx.transform.localPosition = Vector3.zero;

                // Rotation is reset only under the head helper. Under the root, the instance keeps
                // its current rotation.
                if(parent != transform) {
                    _statusFx.transform.localRotation = Quaternion.identity;
                }

                // Long press and release on the status effect are forwarded to InputEventsHandler
                // with this rabbid.
                _statusFx.LongPress.LongPressed += StatusLongPressed;
                _statusFx.Release.Released += StatusReleased;

            }
        }

        /// <summary>
        /// Stops all Fxs.
        /// </summary>
        public void StopAllStatusFx() {
            ActivateGuardFx(false);
            StopStatusFxs();
        }

        /// <summary>
        /// Statuses the long pressed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void StatusLongPressed(object sender, EventArgs args) {
            InputEventsHandler.OnCharacterStatusLongPressed(this);
        }

        /// <summary>
        /// Statuses the released.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void StatusReleased(object sender, EventArgs args) {
            InputEventsHandler.OnCharacterStatusReleased(this);
        }

        public void PlayGainStatFx(ERabbidStatFx rabbidStat, GraphicEvent graphicEvent) {

            GameObject loadedFxObject = AssetLoadingUtilities.LoadStatFxPrefab(rabbidStat);
            if (loadedFxObject != null) {

                GameObject fxObject = UnityEngine.Object.Instantiate(loadedFxObject);
                fxObject.transform.SetParentAsOrigin(transform);

                StartCoroutine(CoPlayFx(fxObject, graphicEvent));

            } else {
                // When no prefab exists, the event completes at once.
                graphicEvent.OnEventDone();
            }
        }

        private IEnumerator CoPlayFx(GameObject fxObject, GraphicEvent graphicEvent) {
            ParticleSystem particleSys = fxObject.GetComponentInChildren<ParticleSystem>();
            if (null != particleSys) {
                // After starting the system, one frame passes before isPlaying is polled.
                if (!particleSys.isPlaying) {
                    particleSys.Play();
                    yield return null;
                }

                while (particleSys.isPlaying) {
                    yield return null;
                }
            }

            // The instance is destroyed before the event completes. This happens at once if no
            // particle system was found.
            UnityEngine.Object.Destroy(fxObject);

            graphicEvent.OnEventDone();

        }

        private void RabbidTouchedHandler(object sender, EventArgs e) {
            InputEventsHandler.OnCharacterPressed(this);
        }

    }

}
