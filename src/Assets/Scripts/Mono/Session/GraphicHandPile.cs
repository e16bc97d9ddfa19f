/*
 * Lays out hand cards in a fan. Each card's index becomes a position relative to the middle of the
 * hand, which sets its x offset, its z rotation and a y dip that grows with the size of the
 * rotation. InitializeGraphicCardTransform places one card at once, while RearrangeHandCards
 * tweens every card with iTween except the one in _zoomedCard. Zooming enlarges, lifts and
 * straightens a card and moves it to the panned-card layer. Unzooming restores the hand layer and
 * base scale, clears _zoomedCard and re-fans the hand.
 */
using UnityEngine;
using Assets.Scripts.Mono.Common;

namespace Assets.Scripts.Mono.Session
{
    public class GraphicHandPile : GraphicPile
    {
        [SerializeField] private float _zoomedHandCardScale;
        [SerializeField] private float _zoomedHandCardScale43;
        [SerializeField] private float _xFactor;
        [SerializeField] private float _cardsDecalYCoef;
        [SerializeField] private float _cardsDecalY;
        [SerializeField] private float _cardsOffsetX;
        [SerializeField] private float _cardsRotationDecal;
        [SerializeField] private float _cardsRotationOffset;
        [SerializeField] private float _arrangeCardsAnimTime;

        protected override GraphicCard3d.GraphicCardType PileType => GraphicCard3d.GraphicCardType.Hand;

        private GameObject _zoomedCard;
        private float _selectedZoomedHandCardScale;


        protected override void Awake()
        {
            base.Awake();
            // The 4:3 scale is picked once here; ApplyScaleFactor later scales the picked value.
            _selectedZoomedHandCardScale = ScreenUtils.Is43OrAlmost ? _zoomedHandCardScale43 : _zoomedHandCardScale;
        }

        public override void AddCard(GraphicCard3d graphicCard)
        {
            base.AddCard(graphicCard);
            graphicCard.ChangeUiSortingOrders(0);
        }

        public void InitializeGraphicCardTransform(GraphicCard3d graphicCard)
        {
            // The card must already be in the pile, because its list index drives the whole
            // layout.
            var idx = _graphicCards.IndexOf(graphicCard);
            var relativePos = GetRelativePos(idx);
            graphicCard.transform.localPosition = GetLocalPosForIdx(idx, relativePos);
            graphicCard.transform.localRotation = Quaternion.Euler(0, 0, GetLocalEulerZ(relativePos));
        }

        public void ZoomCard(GraphicCard3d graphicCard)
        {
            graphicCard.Zoom();
            graphicCard.transform.localScale = new Vector3(_selectedZoomedHandCardScale, _selectedZoomedHandCardScale, _selectedZoomedHandCardScale);
            // Local x is kept, y goes to a fixed raised height, and z -1 sets the card apart from
            // the others, whose local z is idx * 2 (0 or more).
            graphicCard.transform.localPosition =new Vector3(graphicCard.transform.localPosition.x, 52f, -1f);
            graphicCard.transform.rotation = Quaternion.identity;
            graphicCard.ChangeLayer((int)PhysicLayer.PannedCard);
            _zoomedCard = graphicCard.gameObject;

            // Stopping its tweens keeps an arrange tween still running from pulling the zoomed
            // card back into the fan.
            iTween.Stop(_zoomedCard);
        }

        public void UnZoomCards()
        {
            for(var i = 0; i < _graphicCards.Count; i++)
            {
                UnZoomCard(_graphicCards[i]);
            }
        }

        public void UnZoomCard(GraphicCard3d graphicCard)
        {
            graphicCard.Unzoom();
            graphicCard.ChangeLayer((int)PhysicLayer.HandCard);
            graphicCard.transform.localScale = new Vector3(_cardScale, _cardScale, _cardScale);
            // _zoomedCard is cleared on every unzoom, so the rearrange that follows moves this
            // card too. UnZoomCards therefore rearranges the whole hand once per card.
            _zoomedCard = null;

            RearrangeHandCards();
        }

        private void RearrangeHandCards()
        {
            for (int i = 0; i < _graphicCards.Count; i++)
            {
                GraphicCard3d card = _graphicCards[i];
                float cardPos = GetRelativePos(i);
                MoveCardTo(card.gameObject, GetLocalPosForIdx(i, cardPos), GetLocalEulerZ(cardPos));
            }
        }

        private Vector3 GetLocalPosForIdx(int idx, float relativePos)
        {
            var localRotation = _cardsRotationDecal * relativePos + _cardsRotationOffset;
            // y drops with the absolute rotation, so outer cards sit lower. For example, with
            // rotation decal 4, offset 0, coefficient 2 and decal Y 10, relativePos -2 gives
            // rotation -8 and y = -16 + 10 = -6.
            var decalY = -Mathf.Abs(localRotation) * _cardsDecalYCoef + _cardsDecalY;
            // x uses the negated relative position, so with a positive _xFactor higher indices sit
            // further left. z grows by 2 per index to layer the cards.
            return new Vector3(_xFactor * -relativePos + _cardsOffsetX, decalY, idx * 2);
        }

        private float GetLocalEulerZ(float relativePos)
        {
            // This is the same rotation formula as in GetLocalPosForIdx, so a card's tilt and its
            // y dip stay matched.
            return _cardsRotationDecal*relativePos + _cardsRotationOffset;
        }

        private float GetRelativePos(int idx)
        {
            // With 4 cards, indices 0 to 3 give -2, -1, 0, 1. With 3 cards they give -1.5, -0.5,
            // 0.5.
            return idx - (_graphicCards.Count * 0.5f);
        }

        private void MoveCardTo(GameObject card, Vector3 localPos, float eulerZ)
        {
            // The zoomed card keeps its raised pose while the rest of the fan moves.
            if(card == _zoomedCard)
            {
                return;
            }

            var position = iTween.Hash("position", localPos,
                "time", _arrangeCardsAnimTime,
                "islocal", true);
            iTween.MoveTo(card, position);

            var rotation = iTween.Hash("rotation", new Vector3(0, 0, eulerZ),
            "time", _arrangeCardsAnimTime,
            "islocal", true);
            iTween.RotateTo(card, rotation);
        }

        public override void ApplyScaleFactor(float factor)
        {
            base.ApplyScaleFactor(factor);
            // Only the zoom scale, the y slope and the x spread are multiplied. The rotation terms
            // and the fixed offsets stay as serialized.
            _selectedZoomedHandCardScale *= factor;
            _cardsDecalYCoef *= factor;
            _xFactor *= factor;
        }
    }
}
