/*
 * Checks the Facebook share helpers. Each call is expected to post one story through MSDK, count
 * one share on the profile session, send a SOCIAL_FEATURES analytics event and show a result
 * popup. The first test sends one share of each kind and compares action, caption, description,
 * picture path and object type story by story. The second sets a failing MSDK result and checks
 * the popup texts and counts.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.DataHolders;
using Assets.Scripts.Mono.Collectables;
using Assets.Scripts.Mono.Common;
using Xunit;

namespace Tests
{
    public class ShareTests : GameTest
    {
        /// <summary>
        /// The prefix that every expected picture path starts with.
        /// </summary>
        private const string Shares = "http://static.cdn.example/0052/shares/";

        [Fact]
        public void Shares_PostTheirStories_CountThem_AndTrackThem()
        {
            string username = StartGame().Username;
            // Rank texts include the current UTC year, so the expected text is built from it.
            int year = System.DateTime.UtcNow.Year;
            bool captured = false;

            FacebookShare.ShareCardUnlock(153, CardAlternateRarity.Foil, CardRarity.Rare);
            // A rank with elite place 0 is shared as a plain rank. Rank 0 with an elite place is
            // shared as an elite one, with its own caption, text and picture.
            FacebookShare.ShareRankEarned(7, 0);
            FacebookShare.ShareRankEarned(0, 3);
            FacebookShare.ShareLevelUnlocked(CharacterClassType.Knight, 5);
            FacebookShare.ShareAchievementUnlock(new Reward { RewardTitle = "Collector", RewardDescription = "Own ten cards." });
            FacebookShare.ShareSuperBwaah("<b>Big</b> win", "All <b>in</b>", CharacterClassType.Wizard, 3);
            FacebookShare.ShareReferralCode("ABC123");
            FacebookShare.ShareBoosterOpened(() => captured = true);

            var stories = MSDK.FacebookStories;
            // The actions line up with the eight calls; the booster share has no action and is a
            // screenshot story.
            Assert.Equal(new[] { "unlock", "reach", "reach", "gain", "unlock", "unlock", "refer", null }, stories.Select(s => s.Action));
            // The card share gives the card's name and rarity, and its picture path carries id
            // 153, the foil variant and the language.
            Assert.Equal(new[] { "Shadow Step", "I got a new Ninja card of Rare rarity!", Shares + "card/Card_153_Foil_EnglishMaster.png", "vallara_rcg:card" },
                new[] { stories[0].Caption, stories[0].Description, stories[0].Picture, stories[0].ObjectType });
            Assert.Equal(new[] { username + " reached rank 7!", "Rank 7 in season 1 of " + year + ".", Shares + "Rank/Rank_07.png" },
                new[] { stories[1].Caption, stories[1].Description, stories[1].Picture });
            Assert.Equal(new[] { username + " is number 3 of the elite!", "Elite place 3 in season 1 of " + year + ".", Shares + "Rank/Rank_Elite_0000.png" },
                new[] { stories[2].Caption, stories[2].Description, stories[2].Picture });
            // Level 5 is expected to use the picture numbered 04.
            Assert.Equal(new[] { "My Knight reached level 5!", "Level 5 for my Knight. Can you keep up?", Shares + "Levelup/CharacterLevel_Knight_04.png" },
                new[] { stories[3].Caption, stories[3].Description, stories[3].Picture });
            Assert.Equal(new[] { "Collector", "Own ten cards.", Shares + "Reward/Achievement-Medal.png" },
                new[] { stories[4].Caption, stories[4].Description, stories[4].Picture });
            // Bold tags are stripped from the super bwaah caption and description.
            Assert.Equal(new[] { "Big win", "All in", Shares + "Reward/Superbwaaah_Wizard_03.png" },
                new[] { stories[5].Caption, stories[5].Description, stories[5].Picture });
            Assert.Equal(new[] { "Play with me!", "Use my code ABC123 to join the game.", Shares + "Referal.png" },
                new[] { stories[6].Caption, stories[6].Description, stories[6].Picture });
            // The booster callback has run, as captured shows.
            Assert.True(stories[7].IsScreenshot);
            Assert.True(captured);

            // Eight shares are counted, and the feature names come in call order, with the two
            // rank calls reported as rank and rank_elite; the last popup reports success.
            Assert.Equal(8, Menu.ClientProfileSession.SocialTotNbOfShares);
            Assert.Equal(new[] { "card", "rank", "rank_elite", "levelup", "achievement", "superbwaaah", "referral", "pack" },
                MSDK.AnalyticsEvents.Where(e => e.Name == "SOCIAL_FEATURES").Select(e => e.Parameters["Feature"]));
            Assert.Equal("Done", Find<GenericPopup>().Title);
            Assert.Equal("Shared on Facebook.", Find<GenericPopup>().Message);
        }

        [Fact]
        public void FailedShare_ShowsTheFailurePopup_AndTheMissingAppItsOwnMessage()
        {
            StartGame();

            // A failed share shows its own title and message. The popup is destroyed at once, so
            // the next Find sees only the new one.
            MSDK.Facebook_TestSetResult(MSDK.msdk_Result.FACEBOOK_SHARING_FAILED);
            FacebookShare.ShareReferralCode("ABC123");
            var popup = Find<GenericPopup>();
            Assert.Equal("Share failed", popup.Title);
            Assert.Equal("Sharing did not work.", popup.Message);
            UnityEngine.Object.DestroyImmediate(popup.gameObject);

            // A missing app gets its own message. No story is recorded for either failed share,
            // yet both are counted.
            MSDK.Facebook_TestSetResult(MSDK.msdk_Result.FACEBOOK_SHARING_NO_APP);
            FacebookShare.ShareBoosterOpened(() => { });
            Assert.Equal("Install the Facebook app to share.", Find<GenericPopup>().Message);
            Assert.Empty(MSDK.FacebookStories);
            Assert.Equal(2, Menu.ClientProfileSession.SocialTotNbOfShares);
        }
    }
}
