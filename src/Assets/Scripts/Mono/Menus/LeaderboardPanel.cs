/*
 * Shows a ranking in a scroll view by cloning a template text row for each entry. LoadLeaderboard
 * subscribes to the current session profile's completion event and asks the profile to fetch the
 * data. The completion handler either builds the rows or shows a status text, then clears the busy
 * flag. UnloadLeaderboard unsubscribes, deletes the rows and resets the flag, so it pairs with
 * each load.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Mono.Common;
using Assets.Scripts.NetworkClasses;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Mono.Menus
{
    public class LeaderboardPanel : UIBase
    {
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private Button _backButton;
        [SerializeField] private Text _seasonEndDateText;
        [SerializeField] private Text _leaderboardStatusText;
        /// <summary>
        /// Template row: each line is a clone of it, activated, filled in and moved under the
        /// scroll content.
        /// </summary>
        [SerializeField] private Text _entryWitness;

        /// <summary>
        /// True from the request until its completion, and blocks a second request during that
        /// time.
        /// </summary>
        private bool _isLoadingLeaderboard;

        private NodeProfile _profile;

        public Button BackButton
        {
            get { return _backButton; }
        }

        void Awake()
        {
            _isLoadingLeaderboard = false;
            _leaderboardStatusText.text = string.Empty;
        }

        public void SetSeasonEndsInText(string endsInText)
        {
            _seasonEndDateText.text = endsInText;
        }

        public void LoadLeaderboard()
        {
            if (_isLoadingLeaderboard)
                return;

            // Subscribing before the request is sent means the completion event cannot be missed,
            // even if it is raised at once.
            LoadProfile();
            _isLoadingLeaderboard = true;
            _leaderboardStatusText.text = Strings.Get(StringID.LEADERBOARD_SCREEN_LOADING);
            Menu.ClientProfileSession.Profile.LoadLeaderboard();
        }

        public void UnloadLeaderboard()
        {
            UnloadProfile();
            ClearLeaderboard();
            // Its answer will not reach the panel, so a later load can be started again.
            _isLoadingLeaderboard = false;
        }

        private void CreateLeaderboard(LeaderBoard leaderboard)
        {
            // With zero entries no rows are created and the "unavailable" text is shown instead.
            if (leaderboard.Entries.Count > 0)
            {
                var prevPosition = 0;

                for (int i = 0; i < leaderboard.Entries.Count; i++)
                {
                    LeaderboardEntry entry = leaderboard.Entries[i];

                    // Assumes the positions are ascending. For 1, 2, 3, 48 a separator row goes
                    // before 48. A first entry at position 1 gives 1 - 0 = 1 and no separator,
                    // while a first entry at position 10 puts one at the top.
                    if (entry.position - prevPosition > 1)
                        AddLeaderboardEntry(" - - -", Color.black, TextAnchor.MiddleCenter);

                    AddLeaderboardEntry(entry);
                    prevPosition = entry.position;
                }

                _leaderboardStatusText.text = string.Empty;
                Debug.LogFormat("Leaderboard loaded with {0} entries!", leaderboard.Entries.Count);
            }
            else
            {
                _leaderboardStatusText.text = Strings.Get(StringID.LEADERBOARD_SCREEN_UNAVAILABLE);
            }
        }

        private void ClearLeaderboard()
        {
            RectTransform content = _scrollRect.content;

            if (content != null)
            {
                if (content.childCount > 0)
                {
                    // Walks backwards because each immediate destroy lowers childCount.
                    // DestroyImmediate removes the rows at once, so rows added in the same frame
                    // do not mix with old ones.
                    for (int i = content.childCount - 1; i >= 0; i--)
                        DestroyImmediate(content.GetChild(i).gameObject);
                }
            }

            _leaderboardStatusText.text = string.Empty;
        }

        private void AddLeaderboardEntry(LeaderboardEntry entry)
        {
            string entryText = string.Format("#{0} {1} - RANK {2} ({3} stars)", entry.position, entry.username, entry.rank, entry.stars);
            // The requester's own row is green and every other row is white.
            Color entryColor = entry.requester ? Color.green : Color.white;
            AddLeaderboardEntry(entryText, entryColor, TextAnchor.MiddleLeft);
        }

        private void AddLeaderboardEntry(string txt, Color col, TextAnchor anchor)
        {
            // Without a template the row is logged as an error and skipped, and the load still
            // finishes normally.
            if (_entryWitness == null)
            {
                Debug.LogError("LeaderboardPanel::AddLeaderboardEntry - Entry witness is null");
                return;
            }

            var entry = Instantiate(_entryWitness);
            if (entry != null)
            {
                entry.gameObject.SetActive(true);
                entry.text = txt;
                entry.alignment = anchor;
                entry.color = col;
                // Each clone is appended as the last child of the content, so rows appear in the
                // order they were added.
                entry.transform.SetParent(_scrollRect.content);
            }
        }

        private void LoadProfile()
        {
            _profile = Menu.ClientProfileSession.Profile;
            _profile.LoadLeaderboardCompleted += LoadLeaderboardCompletedHandler;
        }

        private void UnloadProfile()
        {
            if (_profile != null)
            {
                _profile.LoadLeaderboardCompleted -= LoadLeaderboardCompletedHandler;
                _profile = null;
            }
        }

        private void LoadLeaderboardCompletedHandler(object sender, NodeProfileEventArgs nodeProfileEventArgs)
        {
            if (nodeProfileEventArgs.success)
            {
                // Only event args that are a LeaderBoard build rows. Any other successful result
                // leaves the loading text on screen while the flag is still cleared.
                var leaderboard = nodeProfileEventArgs as LeaderBoard;
                if (leaderboard != null)
                    CreateLeaderboard(leaderboard);
            }
            else
            {
                Debug.LogError("Cannot load leaderboard: " + nodeProfileEventArgs.errorMessage);
                _leaderboardStatusText.text = Strings.Get(StringID.LEADERBOARD_SCREEN_EMPTY);
            }

            // Cleared on both success and failure, so another load can be started afterwards.
            _isLoadingLeaderboard = false;
        }
    }
}
