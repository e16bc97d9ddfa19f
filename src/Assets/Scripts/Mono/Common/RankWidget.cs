using TMPro;
using UnityEngine;

namespace Assets.Scripts.Mono.Common
{
    /// <summary>
    /// Shows a rank and its stars; at the elite rank 0 it shows the player's position instead.
    /// </summary>
    public class RankWidget : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _rankText;
        [SerializeField]
        private TextMeshProUGUI _starsText;

        private int _rank;
        private int _stars;

        public void InitWithStars(int rank, int stars, int position)
        {
            Display(rank, stars, position);
        }

        /// <summary>
        /// Moves to the new rank with the sound of the change: a rank raised or lost, else a star
        /// earned or lost.
        /// </summary>
        public void LaunchAnimation(int rank, int stars, int position)
        {
            if (rank != _rank)
                SoundManager.Instance.PlaySound(rank < _rank ? GameSound.RankRankRaise : GameSound.RankRankLoose);
            else if (stars != _stars)
                SoundManager.Instance.PlaySound(stars > _stars ? GameSound.RankStarEarned : GameSound.RankStarLoose);
            Display(rank, stars, position);
        }

        private void Display(int rank, int stars, int position)
        {
            _rank = rank;
            _stars = stars;
            _rankText.text = rank == 0 ? "#" + position : rank.ToString();
            _starsText.text = stars.ToString();
        }
    }
}
