/*
 * Holds the mulligan cards in a cover flow and lines them up in a row that steps left by
 * _cardDecal from _startPosX. AddCard snaps each new card into its slot. RearrangeCards turns off
 * cover-flow interaction, then tweens the pile back to local origin and every card to its slot and
 * base scale, all over the same duration. Only the pile's own tween carries the completion
 * callback, which reports the GraphicEvent as done.
 */
using UnityEngine;
using Assets.Scripts.GraphicEvents;
using Assets.Scripts.Mono.Common;

namespace Assets.Scripts.Mono.Session
{
    public class GraphicMulliganPile : CardCoverFlow
    {
        [SerializeField] private float _startPosX;
        [SerializeField] private float _cardDecal;
        [SerializeField] private float _cardPosY;
        [SerializeField] private float _animationTime;

        protected override GraphicCard3d.GraphicCardType PileType => GraphicCard3d.GraphicCardType.Mulligan;

        public override void AddCard(GraphicCard3d graphicCard)
        {
            base.AddCard(graphicCard);
            // Count - 1 is the index of the card just added by the base call.
            graphicCard.transform.localPosition = ComputeCardPosition(_graphicCards.Count - 1);
        }

        public void RearrangeCards(GraphicEvent graphicEvent)
        {
            SetCoverFlowInteractable(false);
            LaunchMulliganMoveTween(graphicEvent);

            for (var i = 0; i < _graphicCards.Count; i++)
            {
                LaunchCardTweens(_graphicCards[i].gameObject, i);
            }
        }

        private void LaunchMulliganMoveTween(GraphicEvent graphicEvent)
        {
            // iTween calls CardRearranged by name on this object and passes the GraphicEvent
            // through oncompleteparams, so renaming that private method breaks completion.
            var moveHash = iTween.Hash("position", Vector3.zero,
                "time", _animationTime,
                "islocal", true,
                "oncomplete", "CardRearranged",
                "oncompletetarget", gameObject,
                "oncompleteparams", graphicEvent);
            iTween.MoveTo(gameObject, moveHash);
        }

        private void LaunchCardTweens(GameObject card, int idx)
        {
            LaunchCardMoveByTween(card, idx);
            LaunchCardScaleByTween(card);
        }

        private void LaunchCardMoveByTween(GameObject card, int idx)
        {
            var cardPos = ComputeCardPosition(idx);
            var moveHash = iTween.Hash("position", cardPos,
                "time", _animationTime,
                "islocal", true);
            iTween.MoveTo(card, moveHash);
        }

        private void LaunchCardScaleByTween(GameObject card)
        {
            iTween.ScaleTo(card, new Vector3(_cardScale, _cardScale, _cardScale), _animationTime);
        }

        private Vector3 ComputeCardPosition(int idx)
        {
            // With _startPosX 200 and _cardDecal 50, indices 0, 1 and 2 give x values of 200, 150
            // and 100.
            return new Vector3(_startPosX - idx * _cardDecal, _cardPosY, 0f);
        }

        private void CardRearranged(GraphicEvent graphicEvent)
        {
            graphicEvent.OnEventDone();
        }

        public override void ApplyScaleFactor(float factor)
        {
            base.ApplyScaleFactor(factor);
            _cardDecal *= factor;
            // The step and the starting x scale together, so the row keeps its proportions, while
            // y stays as serialized.
            _startPosX *= factor;
        }
    }
}
