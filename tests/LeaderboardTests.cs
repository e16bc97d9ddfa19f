/*
 * Checks the leaderboard panel's loading, its row layout and its handling of answers that arrive
 * after an unload, against the test server that the harness starts. BuildPanel wires a panel by
 * hand and keeps the content transform and the status Text in fields, which the tests and Rows
 * read after each load. Rows takes the Text on every child of the scroll content, so the row count
 * is the child count.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Mono.Menus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LeaderboardTests : GameTest
    {
        private Text _status;
        private RectTransform _content;

        /// <summary>
        /// The entry witness starts inactive, while every listed row is later expected to be
        /// active.
        /// </summary>
        private LeaderboardPanel BuildPanel()
        {
            var root = new GameObject("LeaderboardPanel");
            root.SetActive(false);
            var panel = root.AddComponent<LeaderboardPanel>();
            var scrollRect = Child<ScrollRect>(root, "ScrollView");
            _content = Child<RectTransform>(scrollRect.gameObject, "Content");
            scrollRect.content = _content;
            _status = Child<Text>(root, "Status");
            var witness = Child<Text>(root, "EntryWitness");
            witness.gameObject.SetActive(false);
            Engine.SetField(panel, "_scrollRect", scrollRect);
            Engine.SetField(panel, "_backButton", Child<Button>(root, "Back"));
            Engine.SetField(panel, "_seasonEndDateText", Child<Text>(root, "Season"));
            Engine.SetField(panel, "_leaderboardStatusText", _status);
            Engine.SetField(panel, "_entryWitness", witness);
            root.SetActive(true);
            return panel;
        }

        private Text[] Rows
        {
            get { return Enumerable.Range(0, _content.childCount).Select(i => _content.GetChild(i).GetComponent<Text>()).ToArray(); }
        }

        [Fact]
        public void LoadLeaderboard_ListsTheEntries_WithAGapRow_AndTheRequesterInGreen()
        {
            StartGame();
            var panel = BuildPanel();

            // Loading twice in a row still yields seven rows, so a repeated load does not double
            // the list. The status reads Loading... until the answer arrives.
            panel.LoadLeaderboard();
            panel.LoadLeaderboard();
            Assert.Equal("Loading...", _status.text);
            Assert.True(Engine.RunUntil(() => _content.childCount > 0));
            Engine.RunFrames(2);

            // Seven rows: five top entries in white, a centred black gap row, then the requester
            // at place 9 in green. The status text is emptied once the rows are shown.
            Text[] rows = Rows;
            Assert.Equal(7, rows.Length);
            Assert.Equal("#1 Ayla - RANK 2 (4 stars)", rows[0].text);
            Assert.Equal("#5 Esko - RANK 10 (4 stars)", rows[4].text);
            Assert.Equal(" - - -", rows[5].text);
            Assert.Equal(TextAnchor.MiddleCenter, rows[5].alignment);
            Assert.Equal(Color.black, rows[5].color);
            Assert.StartsWith("#9 Guest", rows[6].text);
            Assert.Equal(Color.green, rows[6].color);
            Assert.All(rows.Take(5), row => Assert.Equal(Color.white, row.color));
            Assert.All(rows, row => Assert.True(row.gameObject.activeSelf));
            Assert.Equal(string.Empty, _status.text);

            // Unloading removes every row from the content.
            panel.UnloadLeaderboard();
            Assert.Equal(0, _content.childCount);
        }

        [Fact]
        public void LoadLeaderboard_EmptyOrFailed_ShowsItsText_AndUnloadDropsALateAnswer_ButNotALaterLoad()
        {
            StartGame();
            var panel = BuildPanel();

            // With the server's leaderboard closed, the status shows the no-ranking text.
            Server.LeaderboardOpen = false;
            panel.LoadLeaderboard();
            Assert.True(Engine.RunUntil(() => _status.text != "Loading..."));
            Assert.Equal("No ranking yet this season.", _status.text);

            // With the server gone the request fails: the failure text shows and no rows are
            // added.
            Server.Dispose();
            panel.LoadLeaderboard();
            Assert.True(Engine.RunUntil(() => _status.text != "Loading..."));
            Assert.Equal("The ranking could not be loaded.", _status.text);
            Assert.Equal(0, _content.childCount);

            // With a fresh server and login, a load followed at once by an unload leaves no rows
            // after ten frames, so the answer to the dropped load is discarded.
            StartServer();
            LogInAgain();
            panel.UnloadLeaderboard();
            panel.LoadLeaderboard();
            panel.UnloadLeaderboard();
            Engine.RunFrames(10);
            Assert.Equal(0, _content.childCount);

            // A load made after that unload still shows Loading... and then fills all seven rows.
            panel.LoadLeaderboard();
            Assert.Equal("Loading...", _status.text);
            Assert.True(Engine.RunUntil(() => _content.childCount == 7));
        }
    }
}
