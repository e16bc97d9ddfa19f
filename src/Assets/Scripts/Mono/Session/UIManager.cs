/*
 * Drives the battle scene's interface from the client game session. Awake clears per-match flags,
 * takes the session shared through Menu, finds scene singletons, and registers either the tutorial
 * or the normal game-start handler. Unity then calls OnEnable, which subscribes to input, touch,
 * logout, graphic-event and social callbacks and, when a session exists, binds each gameplay event
 * to its handler. Start runs after that: it sizes the cards camera, prepares asset bundles, tells
 * Menu the map is loaded and checks both players' connection. This order matters because OnEnable
 * relies on _gameSession, _owner and _graphicEventManager being set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.DebugClasses;
using Assets.Scripts.EventsHandlers;
using Assets.Scripts.GraphicEvents;
using Assets.Scripts.Managers;
using Assets.Scripts.Missions;
using Assets.Scripts.Models;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.Mono.Session.Arena;
using Assets.Scripts.Mono.Session.Cards;
using Assets.Scripts.Mono.Session.Characters;
using Assets.Scripts.Mono.Session.FX;
using Assets.Scripts.Mono.Session.HUD;
using Assets.Scripts.Mono.Social;
using Assets.Scripts.Mono.Utils;
using Assets.Scripts.Mono.Utils.Graphic;
using Assets.Scripts.NetworkClasses;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Components;
using DG.Tweening;
using MovementEffects;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Session
{
    public partial class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Initialize is called on this in Awake before the zoomed slot cards are set up.
        /// </summary>
        [SerializeField]
        private SessionCards _sessionCards;
        [SerializeField]
        private SessionArena _sessionArena;
        [SerializeField]
        private GameObject _attackOverlay;
        [SerializeField]
        private float _cameraMaxZoomPosY;
        [SerializeField]
        private float _cameraMaxZoomPoZ;
        [SerializeField]
        private float _cameraDecalXOnZoomThreshold;
        [SerializeField]
        private float _zoomFxDecalX;

        [SerializeField]
        private float _cameraEndDecalX;
        [SerializeField]
        private float _cameraEndPosY;
        [SerializeField]
        private float _cameraEndPosZ;

        [SerializeField]
        private float _showCardToolTipDelay;

        [SerializeField]
        private float _hitFxDecalY;
        [SerializeField]
        private float _hitFxDecalZ;

        [SerializeField]
        private float[] _waitingThresholds;

        [SerializeField]
        private bool _enableWaitingAnims;

        public UnityEvent EndGameEvent { get; private set; }

        /// <summary>
        /// Full opacity while the owner plays, half while the opponent plays.
        /// </summary>
        private const float OwnerTurnTileAlpha = 1f;
        private const float OpponentTurnTileAlpha = .5f;
        /// <summary>
        /// Two cosmetic version indices, 0 and 1.
        /// </summary>
        private const int CosmeticSilverVersion = 0;
        private const int CosmeticGoldVersion = 1;
        private GameSession _gameSession;
        private GraphicEventManager _graphicEventManager;
        private GraphicSettings _graphicSettings;
        private SessionHUD _sessionHUD;
        private SocialUI _socialUi;
        /// <summary>
        /// Set by InitOwner in Awake; OnEnable's mulligan check and the debug UI both read it.
        /// </summary>
        private ActorType _owner;
        private ActorType _opponent;
        private ActorType _playingActor;
        private RabbidCharacter _player1;
        private RabbidCharacter _player2;
        private GhostScript _ghost;
        private GraphicCard3d _selectedCard;
        private FxManager _fxManager;
        private MatchInfoHolder _matchInfoHolder;
        private float _lastActionTime;
        private int _currentLastActionThreshold;
        private bool _hasCurrentClickOutsideWoundPile;
        private bool _isMovingRabbid;
        private bool _isPanningSlot;
        private bool _endTurnRequestedByPlayer;
        private bool _commandsSendingBlocked;
        private bool _hasGameStarted;
        private bool _hasGameEnded;
        private bool _hasGivenUp;
        private bool _skipMulligan;
        private bool _forceCameraZoomOnNextHit;
        private bool _hasRanOutOfTime;
        private bool _waitingForCardPlayed;
        private IEnumerator _currentCardLongPressCoroutine;
        private GameResultInfos _gameResultInfos;
        private EEndSequenceStep _endSequenceStep;
        private SessionAssetsLoader _assetsLoader;
        private UIPlayerInfo[] _playersInfo;
        private MissionsProgression _missionsProgression;
        private DebugUI _debugUI;
        private SessionDebugUi _sessionDebugUi;

        /// <summary>
        /// Unity runs Awake once per instance, before OnEnable and Start. Everything that OnEnable
        /// dereferences is created or fetched here.
        /// </summary>
        private void Awake()
        {
            // Per-match state starts cleared, so game start, end, give-up, timeout and
            // pending-card logic all begin from a known baseline.
            _hasGameStarted = false;
            _hasGameEnded = false;
            _hasGivenUp = false;
            _isMovingRabbid = false;
            _isPanningSlot = false;
            _forceCameraZoomOnNextHit = false;
            _hasCurrentClickOutsideWoundPile = false;
            _hasRanOutOfTime = false;
            _waitingForCardPlayed = false;
            // The waiting-threshold index starts at -1 and is reset together with
            // SetLastActionTime(-1) below.
            _currentLastActionThreshold = -1;
            // The session object is shared with Menu rather than created here. OnEnable tests it
            // for null before binding any game events.
            _gameSession = Menu.ClientGameSession;
            // A new graphic event manager is created for each UI manager. OnEnable subscribes to
            // its first-event and last-event callbacks, so it must exist before OnEnable runs.
            _graphicEventManager = new GraphicEventManager();
            _graphicSettings = GraphicSettings.Instance;
            // FindObjectOfType returns null when the scene has no such component. OnEnable guards
            // _socialUi against that case.
            _fxManager = FindObjectOfType<FxManager>();
            _matchInfoHolder = FindObjectOfType<MatchInfoHolder>();
            _socialUi = FindObjectOfType<SocialUI>();
            _debugUI = FindObjectOfType<DebugUI>();

            // A debug constant can force the mulligan to be skipped.
            _skipMulligan = DebugConstants.ForceSkipMulligan;
            _endTurnRequestedByPlayer = false;
            // A fresh UnityEvent is created here, so listeners can only attach after Awake.
            EndGameEvent = new UnityEvent();
            _missionsProgression = null;
            SetLastActionTime(-1);

            // Must run before the debug UI block below and before OnEnable, since both read
            // _owner.
            InitOwner();
            CreatePlayersInfo();

            // Card views are initialized before the zoomed slot cards that are built next.
            _sessionCards.Initialize();
            InitializeZoomedSlotCards();

            // Only one start handler is registered: the tutorial handler for tutorial games, the
            // normal handler otherwise.
            if (Menu.IsTutorialGame())
            {
                _gameSession.RegisterGameStartedHandler(StartTutorialHandler);
            }
            else
            {
                _gameSession.RegisterGameStartedHandler(StartGameHandler);
            }

            // When ditch-mechanics debugging is enabled in the config, a debug UI object named
            // DEBUGUI is created and given the session and the owner side.
            if (Config.getCurrent().debugDitchMechanics)
            {
                _sessionDebugUi = new GameObject("DEBUGUI").AddComponent<SessionDebugUi>();
                _sessionDebugUi.GameSession = _gameSession;
                _sessionDebugUi.OwnerPlayer = _owner;
            }
        }

        /// <summary>
        /// Start runs after Awake and OnEnable, so the session and its handlers are already in
        /// place.
        /// </summary>
        private void Start()
        {
            SetCardsCameraSize();

            PrepareAssetBundlesForBwattle();
            Menu.OnGameMapLoaded();
            // Each side is checked once at load. Disconnects that happen later arrive through
            // PlayerDisconnectedHandler, registered in OnEnable.
            CheckPlayerDisconnection(ActorType.Player1);
            CheckPlayerDisconnection(ActorType.Player2);
        }

        /// <summary>
        /// Unity calls this each time the component becomes enabled, after Awake the first time.
        /// Every subscription here uses += on shared sources.
        /// </summary>
        private void OnEnable()
        {
            InputEventsHandler.CardTapped += CardTappedHandler;
            InputEventsHandler.SlotDown += SlotDownHandler;
            InputEventsHandler.SlotUp += SlotUpHandler;
            InputEventsHandler.SlotPanBegan += SlotPanBeganHandler;
            InputEventsHandler.SlotPanned += SlotPannedHandler;
            InputEventsHandler.SlotInvalidPanned += SlotInvalidPannedHandler;
            InputEventsHandler.CharacterPressed += CharacterPressedHandler;
            InputEventsHandler.CharacterStatusLongPressed += CharacterStatusLongPressedHandler;
            InputEventsHandler.CharacterStatusReleased += CharacterStatusReleasedHandler;
            // Touch input is also watched directly on TouchManager, alongside the gesture events
            // above.
            TouchScript.TouchManager.Instance.TouchesEnded += TouchesEndedHandler;
            // Both TouchesBegan and TouchesMoved feed TouchesMovedHandler, so the start of a touch
            // takes the same path as a move.
            TouchScript.TouchManager.Instance.TouchesBegan += TouchesMovedHandler;
            TouchScript.TouchManager.Instance.TouchesMoved += TouchesMovedHandler;

            Menu.ClientProfileSession.LogoutDetected += OnLogoutDetected;

            // The manager raises these when a graphic event sequence begins (first event added)
            // and when its last queued event has been treated.
            _graphicEventManager.LastEventTreatedEvent += OnLastGraphicEventEnded;
            _graphicEventManager.FirstEventAddedEvent += OnGraphicEventSequenceStarted;

            // The social UI is optional in this scene; without it, these four subscriptions are
            // skipped.
            if (_socialUi != null)
            {
                _socialUi.OpenCloseAnimationEndedEvent.AddListener(SocialUiOpenCloseAnimationEndedHandler);
                _socialUi.InvitationSentAction += SocialInvitationSentHandler;
                _socialUi.InvitationSentErrorAction += SocialInvitationSentErrorHandler;
                _socialUi.RemoveFriendAction += SocialRemoveFriendHandler;
            }

            // Without a session, no gameplay events are bound, but the input, touch, logout and
            // graphic subscriptions above are already active.
            if (_gameSession == null)
                return;

            // Each binding passes the session's register method and a handler typed by the same
            // argument class, so a handler cannot be paired with the wrong event payload.
            BindHandlerToGameSession<CharacterMovedArgs>(_gameSession.RegisterCharacterMovedHandler, CharacterMoveHandler);
            BindHandlerToGameSession<CharacterPushbackedArgs>(_gameSession.RegisterCharacterPushbackedHandler, CharacterPushbackedHandler);

            BindHandlerToGameSession<MovesUpdatedArgs>(_gameSession.RegisterMovesUpdatedHandler, MovesUpdatedHandler);

            BindHandlerToGameSession<CharacterTeleportedArgs>(_gameSession.RegisterCharacterTeleportedHandler, RabbidTeleportHandler);
            BindHandlerToGameSession<CharacterRotatedArgs>(_gameSession.RegisterCharacterRotatedHandler, RabbidRotateHandler);

            BindHandlerToGameSession<CardPlayedArgs>(_gameSession.RegisterCardPlayedHandler, CardPlayedHandler);
            BindHandlerToGameSession<CardCycledArgs>(_gameSession.RegisterCardCycledHandler, CardCycledHandler);
            BindHandlerToGameSession<StatusChangedArgs>(_gameSession.RegisterStatusChangedHandler, StatusChangedHandler);

            // Card draws are bound here only once the owner has performed the mulligan, or in a
            // tutorial game. In any other case this binding does not route draws to
            // CardDrawnHandler.
            if (_gameSession.HasAlreadyPerformedMulligan(_owner) || Menu.IsTutorialGame())
            {
                BindHandlerToGameSession<CardDrawnArgs>(_gameSession.RegisterCardDrawnHandler, CardDrawnHandler);
            }

            BindHandlerToGameSession<CardRemovedFromBoardArgs>(_gameSession.RegisterCardRemovedFromBoardHandler, CardRemovedFromBoardHandler);
            BindHandlerToGameSession<CardPaidAbilityActivatedArgs>(_gameSession.RegisterCardPaidAbilityActivatedHandler, CardPaidAbilityActivatedHandler);
            BindHandlerToGameSession<CardDurabilityUpdatedArgs>(_gameSession.RegisterCardDurabilityUpdatedHandler, CardDurabilityUpdatedHandler);
            BindHandlerToGameSession<CardFadingUpdatedArgs>(_gameSession.RegisterCardFadingUpdatedHandler, CardFadingUpdatedHandler);
            BindHandlerToGameSession<CardEffectTriggeredArgs>(_gameSession.RegisterCardEffectTriggeredHandler, CardEffectTriggeredHandler);
            BindHandlerToGameSession<CardDiscardedArgs>(_gameSession.RegisterCardDiscardedHandler, CardDiscardedHandler);
            BindHandlerToGameSession<CardDitchedArgs>(_gameSession.RegisterCardDitchedHandler, CardDitchedHandler);
            BindHandlerToGameSession<CardHealedArgs>(_gameSession.RegisterCardHealedHandler, CardHealedHandler);
            BindHandlerToGameSession<CardStatusChangedArgs>(_gameSession.RegisterCardStatusChangedHandler, CardStatusChangedHandler);
            BindHandlerToGameSession<CardModifiedArgs>(_gameSession.RegisterCardModifiedHandler, CardModifiedHandler);
            BindHandlerToGameSession<StatModifierCreatedArgs>(_gameSession.RegisterStatModifierCreatedHandler, StatModifierCreatedHandler);
            BindHandlerToGameSession<StatModifierDestroyedArgs>(_gameSession.RegisterStatModifierDestroyedHandler, StatModifierDestroyedHandler);
            BindHandlerToGameSession<DrawPileEmptiedArgs>(_gameSession.RegisterDrawPileEmptiedHandler, DrawPileEmptiedHandler);
            // Game end is bound like any other event and is handled by GameEndedHandler.
            BindHandlerToGameSession<GameEndedArgs>(_gameSession.RegisterGameEndedHandler, GameEndedHandler);

            // ATTACK
            BindHandlerToGameSession<AttackStartedArgs>(_gameSession.RegisterAttackStartedHandler, AttackStartedHandler);
            // Attack start and end are bound as a pair; the hit, damage, block and absorb events
            // that follow are bound separately.
            BindHandlerToGameSession<AttackEndedArgs>(_gameSession.RegisterAttackEndedHandler, AttackEndedHandler);

            BindHandlerToGameSession<HitReceivedArgs>(_gameSession.RegisterHitReceived, HitReceivedHandler);
            BindHandlerToGameSession<CharacterDamagedArgs>(_gameSession.RegisterCharacterDamaged, CharacterDamagedHandler);
            BindHandlerToGameSession<DamageBlockedArgs>(_gameSession.RegisterDamageBlocked, DamageBlockedHandler);
            BindHandlerToGameSession<DamageAbsorbedArgs>(_gameSession.RegisterDamageAbsorbed, DamageAbsorbedHandler);

            // Guard, healing, armor, energy, fury and weapon changes on characters are each bound
            // to their own handler.
            BindHandlerToGameSession<GuardModifiedArgs>(_gameSession.RegisterGuardStatusModifiedHandler, GuardModifiedHandler);
            BindHandlerToGameSession<CharacterHealedArgs>(_gameSession.RegisterCharacterHealed, CharacterHealedHandler);
            BindHandlerToGameSession<ArmorUpdatedArgs>(_gameSession.RegisterArmorUpdated, ArmorUpdatedHandler);
            BindHandlerToGameSession<EnergyUnlockedArgs>(_gameSession.RegisterEnergyUnlockedHandler, EnergyUnlockedHandler);
            BindHandlerToGameSession<EnergyUpdatedArgs>(_gameSession.RegisterEnergyUpdatedHandler, EnergyUpdatedHandler);
            BindHandlerToGameSession<FuryUnleashedArgs>(_gameSession.RegisterFuryUnleashedHandler, FuryUnleashedHandler);
            BindHandlerToGameSession<WeaponModifiedArgs>(_gameSession.RegisterWeaponModifiedHandler, WeaponModifiedHandler);

            // The mulligan event is bound unconditionally, unlike the card-draw binding above.
            BindHandlerToGameSession<MulliganPerformedArgs>(_gameSession.RegisterMulliganPerformedHandler, MulliganPerformedHandler);

            // Trap installation and disappearance are bound as a pair.
            BindHandlerToGameSession<TrapInstalledArgs>(_gameSession.RegisterTrapInstalledHandler, TrapInstalledHandler);
            BindHandlerToGameSession<TrapDisappearedArgs>(_gameSession.RegisterTrapDisappearedHandler, TrapDisappearedHandler);

            // Connection events go straight to the session's register methods rather than through
            // BindHandlerToGameSession.
            _gameSession.RegisterPlayerDisconnectedHandler(PlayerDisconnectedHandler);
            _gameSession.RegisterPlayerReconnectedHandler(PlayerReconnectedHandler);
        }
    }
}
