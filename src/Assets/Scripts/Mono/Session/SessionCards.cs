/*
 * Creates, positions and animates the 3D card objects of a game session: the player's hand, the
 * mulligan pile, the wound pile, two zoomed slot cards, the opponent's animated card, the trap
 * card and loose discarded cards. Initialize must run first, because it loads the card prefab that
 * every later Instantiate call clones and then builds the opponent and trap cards from it. Hand
 * and discard movements use iTween, and their completion is routed back to HandCardsAnimComplete
 * on this object, which finishes the caller's GraphicEvent. The _handCardsOnScreen flag is shared
 * by the hide and show methods, so each only moves the hand when it is in the opposite state.
 */
namespace Assets.Scripts.Mono.Session
{
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  using Assets.Scripts.Mono.Common;
  using Assets.Scripts.EventsHandlers;
  using Assets.Scripts.Mono.AssetsLoading;
  using Assets.Scripts.GraphicEvents;

  public class SessionCards : MonoBehaviour
  {
    /// <summary>
    /// Distance the hand pile travels when hidden or shown. LaunchHandCardsAnim moves by
    /// Vector3.down times this value, so hiding passes 250 and moves the pile by (0, -250, 0), and
    /// showing passes -250 and moves it back by (0, 250, 0).
    /// </summary>
    private const float                       HandCardsTranslationValueY = 250f;

   [SerializeField]
    private GraphicHandPile                   _graphicHand              = null;
    [SerializeField]
    private GraphicMulliganPile               _graphicMulligan          = null;
    [SerializeField]
    private GraphicWoundPile                  _graphicWound             = null;
    [SerializeField]
    private List<RectTransform>               _handCardDropZones        = null;
    [SerializeField]
    private Camera                            _camera                   = null;
    [SerializeField]
    private Light                             _zoomedCardLight          = null;
    /// <summary>
    /// Uniform scale given on all three axes to cards made by InitializeDiscardedCard.
    /// </summary>
    [SerializeField]
    private float                             _discardedCardScale       = 0f;
    [SerializeField]
    private float                             _opponentCardScale        = 0f;
    [SerializeField]
    private float                             _zoomedCardScale          = 0f;
    [SerializeField]
    private float                             _zoomedCardPosY           = 0f;
    [SerializeField]
    private float                             _playerZoomedCardPosX     = 0f;
    [SerializeField]
    private float                             _opponentZoomedCardPosX   = 0f;
    /// <summary>
    /// Vertical offset passed to iTween.MoveBy when a hand card is lifted out for discarding.
    /// </summary>
    [SerializeField]
    private float                             _handCardDiscardedTranslationY = 0f;
    /// <summary>
    /// Applied as a world position by InitializeTempCard, unlike the zoomed slot offsets, which are
    /// local to this transform.
    /// </summary>
    [SerializeField]
    private Vector3                           _opponentCardPos          = Vector3.zero;
    [SerializeField]
    private Vector3                           _trapCardPosition         = Vector3.zero;
    [SerializeField]
    private float                             _trapCardScale            = 0f;

    /// <summary>
    /// Set by Initialize and cloned by every card creation in this class, so no creation method can
    /// run before Initialize.
    /// </summary>
    private GraphicCard3d                     _graphicCardPrefab        = null;
    /// <summary>
    /// The two zoomed slot cards are built once by InitializeZoomedSlotCards and then reused, being
    /// cleared and deactivated between uses.
    /// </summary>
    private GraphicCard3d                     _playerZoomedSlotCard     = null;
    private GraphicCard3d                     _opponentZoomedSlotCard   = null;
    private GraphicCard3d                     _opponentAnimatedCard     = null;
    private GraphicCard3d                     _trapCard                 = null;
    /// <summary>
    /// Tracks whether the hand pile is in its shown position, so repeated hide or show calls do not
    /// move the pile a second time.
    /// </summary>
    private bool                              _handCardsOnScreen        = false;

    /* PUBLIC */

    public Camera MainCamera
    {
      get { return _camera; }
    }

    /* Generic ====================================================================================================== */

    public void Initialize()
    {
      // Loaded before the opponent and trap cards are built, because both are instantiated from
      // this prefab.
      _graphicCardPrefab = AssetLoadingUtilities.LoadGraphicCard3DPrefab();
      _handCardsOnScreen = true;
      InitializeOpponentCard();
      InitializeTrapCard();
    }

    /* HAND ========================================================================================================= */

    public GraphicCard3d InitializeHandCard(Card logicCard)
    {
      return InitializeHandCard(logicCard, true);
    }

    private GraphicCard3d InitializeHandCard(Card logicCard, bool setInitialPos)
    {
      // The card is spawned at x = -1000 and keeps that position unless the hand sets its
      // transform.
      GraphicCard3d graphicCard = Instantiate(_graphicCardPrefab, new Vector3(-1000f, 0f, 0f), Quaternion.identity);
      if (graphicCard != null) {
        graphicCard.Initialize(logicCard);
        _graphicHand.AddCard(graphicCard);
        // Skipped when mulligan cards are moved into the hand, so those cards get no initial
        // transform from the hand.
        if (setInitialPos)
          _graphicHand.InitializeGraphicCardTransform(graphicCard);
        _graphicHand.UnZoomCard(graphicCard);

        // Raised only after the card is initialized, added to the hand and unzoomed.
        AnimationEventsHandler.OnHandCardInitialized(graphicCard);
      }

      return graphicCard;
    }

    public IEnumerable<GraphicCard3d> GetHandCards()
    {
      return _graphicHand.GraphicCards;
    }

    public GraphicCard3d FindHandCardByDbId(int dbId)
    {
      return _graphicHand.FindCardByDbId(dbId);
    }

    public GraphicCard3d FindHandCard(Card logicCard)
    {
      return _graphicHand.FindCard(logicCard);
    }

    public void InitializeHandWithMulliganCards()
    {
      // Always takes index 0 and removes it, so the loop shrinks the list until it is empty. Each
      // mulligan card gives its logic card to a new hand card, and the old object is removed from
      // the pile before it is destroyed.
      while (_graphicMulligan.GraphicCards.Count > 0) {
        var graphicCard = _graphicMulligan.GraphicCards[0];
        InitializeHandCard(graphicCard.LogicCard, false);
        _graphicMulligan.RemoveCard(graphicCard);
        Destroy(graphicCard.gameObject);
      }
    }

    public void ApplyScaleFactorToHandCards(float factor)
    {
      _graphicHand.ApplyScaleFactor(factor);
    }

    public void ZoomHandCard(GraphicCard3d graphicCard)
    {
      _graphicHand.ZoomCard(graphicCard);
    }

    public void UnZoomHandCard(GraphicCard3d graphicCard)
    {
      _graphicHand.UnZoomCard(graphicCard);
    }

    public void UnZoomHandCards()
    {
      _graphicHand.UnZoomCards();
    }

    public void RemoveHandCard(GraphicCard3d card, bool destroy)
    {
      _graphicHand.RemoveCard(card);

      if (destroy) {
        Destroy(card.gameObject);
      }

      // After the removal every remaining hand card is unzoomed, whether or not the removed card
      // was the zoomed one.
      _graphicHand.UnZoomCards();
    }

    public void HighlightPlayableCards(IEnumerable<Card> playableCards)
    {
      // The enumerable is turned into a list once, so Contains does not enumerate the source again
      // for every hand card.
      List<Card> playableCardsList = playableCards.ToList<Card>();

      foreach (var handCard in _graphicHand.GraphicCards) {
        if (playableCardsList.Contains(handCard.LogicCard)) {
          handCard.Highlight();
        } else {
          handCard.Unlight();
        }
      }
    }

    public void UnlightHandCards()
    {
      for (int i = 0; i < _graphicHand.GraphicCards.Count; i++) {
        _graphicHand.GraphicCards[i].Unlight();
      }
    }

    public void HideHandCards()
    {
      HideHandCards(null);
    }

    public void HideHandCards(GraphicEvent graphicEvent)
    {
      // When the hand is already hidden, the event is still completed at once, so a caller waiting
      // on it goes on without any animation.
      if (_handCardsOnScreen == false) {
        if (graphicEvent != null) {
          graphicEvent.OnEventDone();
        }
        return;
      }

      // The flag flips as soon as the tween starts, not when the movement ends.
      LaunchHandCardsAnim(_graphicHand.gameObject, HandCardsTranslationValueY, graphicEvent);
      _handCardsOnScreen = false;
    }

    public void DisplayHandCardsBack()
    {
      if (_handCardsOnScreen == true)
        return;

      // Showing the hand passes no event, so nothing is notified when the movement ends.
      LaunchHandCardsAnim(_graphicHand.gameObject, -HandCardsTranslationValueY, null);
      _handCardsOnScreen = true;
    }

    public void ShowHandCardForDiscarding(Card logicCard, GraphicEvent graphicEvent)
    {
      GraphicCard3d graphicCard = FindHandCard(logicCard);
      if (graphicCard != null) {
        // Interactive components are removed first, so the card cannot be dragged or tapped while
        // it is shown for discarding.
        graphicCard.gameObject.RemoveInteractiveComponents();
        // The panned-card layer is applied to the whole hierarchy, so the card renders on that
        // layer while it is shown for discarding.
        graphicCard.gameObject.SetLayerRecursively((int)PhysicLayer.PannedCard);
        // Cancels any tween already running on the card, so the lift and rotation below do not
        // compete with an earlier movement.
        iTween.Stop(graphicCard.gameObject);

        Vector3 translationVector = new Vector3 (0f, _handCardDiscardedTranslationY, 0f);
        // The move takes 1 second and its completion calls HandCardsAnimComplete on this object
        // with the event; the 0.5 second rotation to zero has no callback.
        Hashtable args = iTween.Hash("amount", translationVector, "time", 1f, "oncomplete", "HandCardsAnimComplete", "oncompleteparams", graphicEvent, "oncompletetarget", gameObject);
        iTween.MoveBy(graphicCard.gameObject, args);
        iTween.RotateTo (graphicCard.gameObject, Vector3.zero, .5f);
      }
      else {
        // When the logic card is not in the hand, the event is completed at once so the sequence
        // does not stall.
        graphicEvent.OnEventDone();
      }
    }

    public bool IsTouchPointInHandZone(Vector2 touchPoint)
    {
      foreach (var handCardDropZone in _handCardDropZones) {
        if (RectTransformUtility.RectangleContainsScreenPoint(handCardDropZone, touchPoint)) {
          return true;
        }
      }
      return false;
    }

    /* Animations =================================================================================================== */

    private void LaunchHandCardsAnim(GameObject gObj, float moveValue, GraphicEvent graphicEvent)
    {
      Hashtable args = new Hashtable();
      args.Add("amount", Vector3.down * moveValue);
      args.Add("time", .5f);
      // The callback is registered only when an event is given. The target is this component's
      // gameObject, because HandCardsAnimComplete is defined here and not on the moving pile.
      if (graphicEvent != null) {
        args.Add("oncomplete", "HandCardsAnimComplete");
        args.Add("oncompleteparams", graphicEvent);
        args.Add("oncompletetarget", gameObject);
      }
      iTween.MoveBy(gObj, args);
    }

    /// <summary>
    /// iTween calls this by the name given under "oncomplete", so renaming it stops the events from
    /// finishing.
    /// </summary>
    private void HandCardsAnimComplete(GraphicEvent graphicEvent)
    {
      graphicEvent.OnEventDone();
    }

    /* WOUND PILE =================================================================================================== */

    public bool IsWoundPileOpened { get { return _graphicWound.IsOpened; } }
    public bool IsWoundPileEmpty { get { return _graphicWound.IsEmpty; } }

    public bool ToggleWoundPile()
    {
      _graphicWound.Toggle();
      // Hand cards stay non-interactive while the wound pile is open and become interactive again
      // when it closes.
      EnableHandCardsInteractions(!IsWoundPileOpened);

      return IsWoundPileOpened;
    }

    public void ForceCloseWoundPile()
    {
      _graphicWound.ForceClose();
      // A forced close always turns hand interactions back on, whatever state the pile was in.
      EnableHandCardsInteractions(true);
    }

    public void AddCardToWoundPile(GraphicCard3d graphicCard)
    {
      _graphicWound.AddCard(graphicCard);
    }

    public void RemoveCardFromWoundPile(GraphicCard3d graphicCard)
    {
      _graphicWound.RemoveCard(graphicCard);
    }

    public bool IsChildOfWoundPile(Transform element)
    {
      // Transform.IsChildOf also returns true when the element is the wound pile's own transform.
      return element.IsChildOf(_graphicWound.transform);
    }

    public GraphicCard3d FindWoundCard(Card logicCard)
    {
      return _graphicWound.FindCard(logicCard);
    }

    /* MULLIGAN ===================================================================================================== */

    // Player mulligan cards
    public void InitializeMulliganCards(List<Card> logicCards)
    {
      // New cards are appended and then filled from index 0, so logic card i goes to pile card i;
      // this pairs them with the new cards only while the pile starts empty.
      InstantiateMulliganCards(logicCards.Count);
      for (int i = 0; i < logicCards.Count; i++) {
        _graphicMulligan.GraphicCards[i].Initialize(logicCards[i]);
      }
    }

    // Used when timer expires and player haven't mulliganed
    public void BuildDefaultMulligan(List<Card> logicCards)
    {
      // Only the logic card is assigned here, without the Initialize call used by
      // InitializeMulliganCards.
      InstantiateMulliganCards(logicCards.Count);
      for (int i = 0; i < logicCards.Count; i++) {
        _graphicMulligan.GraphicCards[i].SetLogicCard(logicCards[i]);
      }
    }

    public void ApplyScaleFactorToMulliganCards(float factor)
    {
      _graphicMulligan.ApplyScaleFactor(factor);
    }

    public void RemoveMulliganInteractions()
    {
      foreach (var graphicMulliganCard in _graphicMulligan.GraphicCards) {
        graphicMulliganCard.gameObject.RemoveInteractiveComponents();
      }
    }

    public void ActivateMulliganCoverflow()
    {
      // The last pile card is passed as the coverflow starting card, so the pile needs at least
      // one card.
      GraphicCard3d lastCard = _graphicMulligan.GraphicCards[_graphicMulligan.GraphicCards.Count-1];
      _graphicMulligan.ActivateCoverflow(lastCard);
      foreach (var graphicMulliganCard in _graphicMulligan.GraphicCards) {
        // Tap gestures, turned off when the mulligan cards are created, are turned on only here.
        graphicMulliganCard.GetComponent<TouchScript.Gestures.TapGesture>().enabled = true;
      }
    }

    public void RearrangeMulliganCards(GraphicEvent graphicEvent)
    {
      _graphicMulligan.RearrangeCards(graphicEvent);
    }

    public void CloseMulligan()
    {
      _graphicMulligan.ForceClose();
    }

    public void SetMulliganInteractable(bool on)
    {
      _graphicMulligan.SetCoverFlowInteractable(on);
    }

    private void InstantiateMulliganCards(int count)
    {
      for (int i = 0; i < count; i++) {
        GraphicCard3d graphicCard = Instantiate<GraphicCard3d>(_graphicCardPrefab);
        _graphicMulligan.AddCard(graphicCard);
        // New mulligan cards start with taps off and the object inactive.
        // NextMulliganCardToDisplay picks them up in pile order as the first ones still inactive.
        graphicCard.GetComponent<TouchScript.Gestures.TapGesture>().enabled = false;
        graphicCard.gameObject.SetActive(false);
      }
    }

    public List<int> RerolledMulliganCardsIds
    {
      get {
        // Session IDs come out in pile order, one per card marked for mulligan.
        List<int> sessionIds = MulliganCards.Where(card => card.isSelectedForMulligan)
                                            .Select(card => card.LogicCard.SessionId)
                                            .ToList<int>();
        return sessionIds;
      }
    }

    public GraphicCard3d NextMulliganCardToDisplay
    {
      // Returns null once every mulligan card is active.
      get { return MulliganCards.FirstOrDefault( mulliganCard => (!mulliganCard.gameObject.activeSelf) ); }
    }

    public GraphicCard3d FirstMulliganCardToReroll
    {
      // List.Find returns null when no card is marked for mulligan.
      get { return _graphicMulligan.GraphicCards.Find( card => card.isSelectedForMulligan); }
    }

    public int IndexOfMulliganCard(GraphicCard3d mulliganCard)
    {
      // Returns -1 when the card is not in the mulligan pile.
      return MulliganCards.IndexOf(mulliganCard);
    }

    private List<GraphicCard3d> MulliganCards
    {
      get { return _graphicMulligan.GraphicCards; }
    }

    /* Zoom Slot =================================================================================================== */

    public void InitializeZoomedSlotCards()
    {
      _playerZoomedSlotCard = InstantiateZoomedZoneCard(true);
      _opponentZoomedSlotCard = InstantiateZoomedZoneCard(false);
    }

    public void UnzoomSlotCard(bool local)
    {
      // local true selects the player's slot card, and false selects the opponent's.
      GraphicCard3d zoomedCard = (local == true) ? _playerZoomedSlotCard : _opponentZoomedSlotCard;
      // The card is deactivated and cleared but not destroyed, so the next zoom can reuse it.
      zoomedCard.DeactivateCard();
      zoomedCard.Clear();
    }

    public GraphicCard3d GetZoomedSlotCard(bool local)
    {
      return (local == true) ? _playerZoomedSlotCard : _opponentZoomedSlotCard;
    }

    private GraphicCard3d InstantiateZoomedZoneCard(bool localPlayer)
    {
      GraphicCard3d graphicCard = Instantiate<GraphicCard3d>(_graphicCardPrefab);
      graphicCard.transform.SetParent(transform);
      // For the local player the position is (_playerZoomedCardPosX, _zoomedCardPosY, -1) relative
      // to this object, and for the opponent x is _opponentZoomedCardPosX.
      graphicCard.transform.localPosition = new Vector3((localPlayer == true) ? _playerZoomedCardPosX : _opponentZoomedCardPosX, _zoomedCardPosY, -1f);
      graphicCard.transform.localScale = new Vector3(_zoomedCardScale, _zoomedCardScale, _zoomedCardScale);
      // Slot cards are display only, with their interactive components removed.
      graphicCard.gameObject.RemoveInteractiveComponents();
      graphicCard.gameObject.name = (localPlayer == true) ? "PlayerSlotCard_Instanciated" : "OpponentSlotCard_Instanciated";
      graphicCard.gameObject.SetActive(false);
      return graphicCard;
    }

    public void LaunchOpponentSmoothZoom(Card logicCard, GraphicEvent graphicEvent)
    {
      LaunchSmoothZoom(_opponentAnimatedCard, logicCard, graphicEvent);
    }

    public void LaunchOpponentCardPlayed(GraphicEvent graphicEvent)
    {
      _opponentAnimatedCard.PlayCardPlayedFx(true, graphicEvent);
    }

    public void LaunchOpponentDiscardAnimation(GraphicEvent graphicEvent)
    {
      _opponentAnimatedCard.LaunchDiscardAnimation(graphicEvent);
    }

    public void ResetOpponentAnimatedCard()
    {
      _opponentAnimatedCard.ResetAnimatedCard();
      _opponentAnimatedCard.Clear();
    }

    private void InitializeOpponentCard()
    {
      // The card is built at _opponentCardPos with _opponentCardScale, then hidden until a zoom
      // uses it.
      _opponentAnimatedCard = InitializeTempCard(_opponentCardPos, _opponentCardScale);
      if (_opponentAnimatedCard != null) {
        _opponentAnimatedCard.name = "OpponentAnimatedCard_Instantiated";
        _opponentAnimatedCard.gameObject.SetActive(false);
      }
    }

    public void LaunchTrapCardSmoothZoom(Card logicCard, GraphicEvent graphicEvent)
    {
      // The zoom first initializes the card with the logic card, then shows its back with the
      // rarity icon hidden. LaunchTrapCardReveal later shows the icon and rotates the card.
      LaunchSmoothZoom(_trapCard, logicCard, graphicEvent);
      _trapCard.ShowCardBack();
      _trapCard.ShowRarityIcon(false);
    }

    public void LaunchTrapCardReveal(GraphicEvent graphicEvent)
    {
      _trapCard.ShowRarityIcon(true);
      _trapCard.PlayRevealRotation(graphicEvent);
    }

    public void PlayTrapCardPlayed(GraphicEvent graphicEvent)
    {
      _trapCard.PlayCardPlayedFx(true, graphicEvent);
    }

    public void ResetTrapCard()
    {
      // The card is reset and cleared but kept, so the next trap reuses the same object.
      _trapCard.ResetAnimatedCard();
      _trapCard.Clear();
    }


    private void InitializeTrapCard()
    {
      _trapCard = InitializeTempCard(_trapCardPosition, _trapCardScale);
      if (_trapCard != null) {
        _trapCard.name = "TrapAnimatedCard_Instantiated";
        _trapCard.gameObject.SetActive(false);
      }
    }

    /* non use temp cards (discard) */

    public GraphicCard3d InitializeDiscardedCard(Vector3 position)
    {
      // The returned card is not stored in any field here, so the caller is responsible for it.
      return InitializeTempCard(position, _discardedCardScale);
    }

    private GraphicCard3d InitializeTempCard(Vector3 position, float scale)
    {
      GraphicCard3d graphicCard = Instantiate<GraphicCard3d>(_graphicCardPrefab);
      if (graphicCard != null) {
        graphicCard.transform.SetParent(transform);
        // The position is set in world space after parenting, so the parent's transform does not
        // offset it.
        graphicCard.transform.position = position;
        graphicCard.gameObject.RemoveInteractiveComponents();
        graphicCard.transform.localScale = new Vector3(scale, scale, scale);
      }
      return graphicCard;
    }


    /* Hand or Zoomed card */

    private void LaunchSmoothZoom(GraphicCard3d graphicCard, Card logicCard, GraphicEvent graphicEvent)
    {
      // The card is initialized before the zoom starts, so the zoom shows the given logic card.
      graphicCard.Initialize(logicCard);
      graphicCard.LaunchSmoothZoom(graphicEvent);
    }

    /* General ====================================================================================================== */

    public void EnableHandCardsInteractions(bool on)
    {
      EnableCardsInteractions(_graphicHand, on);
    }

    public void EnableMulliganCardsInteractions(bool on)
    {
      EnableCardsInteractions(_graphicMulligan, on);
    }

    private void EnableCardsInteractions(GraphicPile pile, bool on)
    {
      // Only cards already in the pile are changed; cards added later keep their own interaction
      // state.
      for (int i = 0; i < pile.GraphicCards.Count; i++) {
        pile.GraphicCards[i].EnableInteraction(on);
      }
    }

    public bool IsCardOnScreen(GraphicCard3d graphicCard)
    {
      // A card counts as on screen when its projected point lies within 0 to ScreenWidth and 0 to
      // ScreenHeight, both ends included. For example, x = -1 returns false and x = 0 returns
      // true.
      Vector3 cardScreenPosition = _camera.WorldToScreenPoint(graphicCard.transform.position);
      if (cardScreenPosition.x < 0f || cardScreenPosition.x > ScreenUtils.ScreenWidth) {
        return false;
      }
      if (cardScreenPosition.y < 0f || cardScreenPosition.y > ScreenUtils.ScreenHeight) {
        return false;
      }
      return true;
    }

    /* ---- Zoomed Card (local or opponent)--------------------------------- */
    public void SwitchZoomedLight(bool on)
    { 
      // The light is switched by its enabled flag alone; the zoomed cards themselves are not
      // touched.
      _zoomedCardLight.enabled = on;
    }
  }
}
