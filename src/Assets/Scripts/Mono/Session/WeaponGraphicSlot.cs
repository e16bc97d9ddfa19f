/*
 * A card slot for weapons that, on top of the base GraphicSlot, shows the card's current attack
 * and range and an active or inactive layout. Showing or hiding the mini card also toggles the
 * characteristics area, and UpdateSpecialSlot refreshes both numbers from UiLogicCard, coloring
 * each against the card's base value from CardInfo.
 */
using UnityEngine;
using TMPro;

namespace Assets.Scripts.Mono.Session
{
    public class WeaponGraphicSlot : GraphicSlot
    {
        public override SlotType Type { get { return SlotType.Weapon; } }

        [SerializeField]
        private GameObject _characteristicsArea;
        [SerializeField]
        private GameObject _activeAttackIcon;

        [SerializeField]
        private GameObject _activeRangeIcon;
        [SerializeField]
        private GameObject _disabledAttackIcon;

        [SerializeField]
        private GameObject _disabledRangeIcon;

        [SerializeField]
        private GameObject _activeLayout;
        [SerializeField]
        private GameObject _unactiveLayout;
        [SerializeField]
        private TextMeshProUGUI _attackValueText;

        [SerializeField]
        private TextMeshProUGUI _rangeValueText;

        public TextMeshProUGUI AttackValueText { get { return _attackValueText; } }
        public TextMeshProUGUI RangeValueText { get { return _rangeValueText; } }

        /// <summary>
        /// Returns whichever attack icon variant is enabled, judged only by the active icon's own
        /// activeSelf flag.
        /// </summary>
        public GameObject CurrentAttackIcon { get { return _activeAttackIcon.activeSelf ? _activeAttackIcon : _disabledAttackIcon; } }
        public GameObject CurrentRangeIcon { get { return _activeRangeIcon.activeSelf ? _activeRangeIcon : _disabledRangeIcon; } }

        /// <summary>
        /// Compares against the shown text, so 5 matches only while the text reads "5".
        /// </summary>
        public bool IsCurrentDisplayedAttackValue(int val) { return _attackValueText.text.Equals(val.ToString()); }
        public bool IsCurrentDisplayedRangeValue(int val) { return _rangeValueText.text.Equals(val.ToString()); }

        public override void DisplayMiniCardInSlot(Sprite sprite, Card logicCard)
        {
            base.DisplayMiniCardInSlot(sprite, logicCard);
            _characteristicsArea.SetActive(true);
        }

        public override void HideMiniCard()
        {
            base.HideMiniCard();
            _characteristicsArea.SetActive(false);
        }

        public override void UpdateSpecialSlot()
        {
            base.UpdateSpecialSlot();
            // The base update runs first, then the attack and range numbers are rewritten from
            // UiLogicCard's current values.
            SetAttackInfo(UiLogicCard.GetAttackValue(), UiLogicCard.GetAttackRange());
        }

        /// <summary>
        /// Heavy or AlreadyUsedThisTurn shows the inactive layout, DoesNotHaveActivationType hides
        /// both layouts, and any other status shows the active layout.
        /// </summary>
        public override void SetActivityState(CardActivationStatus activationStatus)
        {
            base.SetActivityState(activationStatus);
            
            bool isActive;
            if (activationStatus == CardActivationStatus.Heavy || activationStatus == CardActivationStatus.AlreadyUsedThisTurn)
                isActive = false;
            else
                isActive = true;

            if (activationStatus != CardActivationStatus.DoesNotHaveActivationType)
            {
                _activeLayout.SetActive(isActive);
                _unactiveLayout.SetActive(!isActive);
            }
            else
            {
                _activeLayout.SetActive(false);
                _unactiveLayout.SetActive(false);
            }
        }

        /// <summary>
        /// Both layouts are hidden, so an empty slot shows neither state.
        /// </summary>
        public override void SetEmptyState()
        {
            base.SetEmptyState();
            _activeLayout.SetActive(false);
            _unactiveLayout.SetActive(false);
        }

        /// <summary>
        /// Current values come from the arguments and base values from CardInfo, so a changed stat
        /// is colored against the card's base stat.
        /// </summary>
        private void SetAttackInfo(int attackValue, int attackRange)
        {
            _attackValueText.text = attackValue.ToString();
            _rangeValueText.text = attackRange.ToString();

            _attackValueText.color = ComputeTextColor(attackValue, UiLogicCard.CardInfo.GetAttackValue());
            _rangeValueText.color = ComputeTextColor(attackRange, UiLogicCard.CardInfo.GetAttackRange());
        }

        /// <summary>
        /// White when equal, green when above the base and red when below; for example current 4
        /// against base 3 gives green, and 2 gives red.
        /// </summary>
        public static Color ComputeTextColor(int currentValue, int valueBase)
        {
            var returnValue = Color.white;

            if (currentValue != valueBase)
            {
                if (currentValue > valueBase)
                {
                    returnValue = Color.green;
                }
                else
                {
                    returnValue = Color.red;
                }
            }

            return returnValue;
        }
    }
}
