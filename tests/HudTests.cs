/*
 * Drives three HUD pieces and the self-destroying particle effect inside the GameTest harness.
 * Each test builds its GameObject by hand, injects serialized fields through Engine.SetField and
 * asserts on the visible result. Where a component sits on an inactive object, the object is
 * switched on only after its fields are injected, so the component's enable-time code runs with
 * them in place. Sounds are checked by counting played clips by name on the SoundManager's
 * AudioSource.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Mono.Session;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HudTests : GameTest
    {
        /// <summary>
        /// Counts every played clip with this exact name; the count is a running total, so each
        /// assert includes plays from earlier steps of the same test.
        /// </summary>
        private static int PlayedCount(string sound)
        {
            return SoundManager.Instance.GetComponent<AudioSource>().PlayedClips.Count(c => c.name == sound);
        }

        [Fact]
        public void TurnTimer_SetsTheCutoffBetweenStartAndEnd_AndAsksForTheSoundOnceTimeRuns()
        {
            var timer = new GameObject("TurnTimer");
            var renderer = timer.AddComponent<Renderer>();
            var turnTimer = timer.AddComponent<TurnTimer>();

            // The three asserted cutoffs fit 0.1 + 0.85 × remaining / total: 10 of 10 gives 0.95,
            // 5 of 10 gives 0.525 and 0 of 10 gives 0.1.
            turnTimer.Display(10f, 10f);
            Assert.Equal(0.95f, renderer.material.GetFloat("_Cutoff"), 4);
            // At full time no start-timer clip has played yet.
            Assert.Equal(0, PlayedCount("GameSessionStartTimer"));

            turnTimer.Display(5f, 10f);
            Assert.Equal(0.525f, renderer.material.GetFloat("_Cutoff"), 4);
            turnTimer.Display(0f, 10f);
            Assert.Equal(0.1f, renderer.material.GetFloat("_Cutoff"), 4);
            // After the calls at 5 s and 0 s, the start-timer clip has played twice in all.
            Assert.Equal(2, PlayedCount("GameSessionStartTimer"));
        }

        [Fact]
        public void ConnectionStatusIndicator_ShowsTheColourOfEachStatus()
        {
            var root = new GameObject("ConnectionStatus");
            // Kept inactive until _icon is injected; the black start colour shows that activation
            // itself paints the icon green, the same colour as Online.
            root.SetActive(false);
            var indicator = root.AddComponent<ConnectionStatusIndicator>();
            var icon = Child<Image>(root, "Icon");
            icon.color = Color.black;
            Engine.SetField(indicator, "_icon", icon);
            root.SetActive(true);
            Assert.Equal(Color.green, icon.color);

            // Each status maps to one colour: Offline red, Lagging yellow, Online green; going
            // back to Online restores green.
            indicator.SetConnectionStatus(EConnectionStatus.Offline);
            Assert.Equal(Color.red, icon.color);
            indicator.SetConnectionStatus(EConnectionStatus.Lagging);
            Assert.Equal(Color.yellow, icon.color);
            indicator.SetConnectionStatus(EConnectionStatus.Online);
            Assert.Equal(Color.green, icon.color);
        }

        [Fact]
        public void Ghost_ShowsAtInitialOrMovedScale_CopiesThePlayersAnimator_AndIgnoresAMoveOffX()
        {
            // The player's animator values are set first, so the ghost can be checked for copying
            // them.
            var player = new GameObject("Player").AddComponent<Animator>();
            player.runtimeAnimatorController = new RuntimeAnimatorController();
            player.SetInteger("IdleIndex", 2);
            player.SetInteger("Status", 1);
            player.SetBool("InGuard", true);
            var root = new GameObject("Ghost");
            var animator = root.AddComponent<Animator>();
            var ghost = root.AddComponent<GhostScript>();
            var moveArea = Child<Transform>(root, "MoveArea");
            var moveText = Child<TextMeshProUGUI>(moveArea.gameObject, "MoveValue");
            Engine.SetField(ghost, "_moveAreaRoot", moveArea);
            Engine.SetField(ghost, "_moveIndicatorText", moveText);
            Engine.SetField(ghost, "_initialPosScaleCoef", 1f);
            Engine.SetField(ghost, "_movedScaleCoef", 0.8f);
            // Hide runs before Setup, so the IsActive check shows that Setup itself makes the
            // ghost active.
            ghost.Hide();

            ghost.SetPlayerAnimator(player);
            // Setup at x = 2 with a move count of 3 should place the ghost there at its initial
            // position, at full scale from the 1.0 coefficient, with "3" as the move text.
            ghost.Setup(new Vector3(2f, 0f, 0f), new Quaternion(0f, 1f, 0f, 0f), 3);

            Assert.True(ghost.IsActive);
            Assert.True(ghost.AtInitialPos);
            Assert.Equal(new Vector3(2f, 0f, 0f), root.transform.position);
            Assert.Equal(Vector3.one, root.transform.localScale);
            Assert.Equal("3", moveText.text);
            Assert.Same(player.runtimeAnimatorController, animator.runtimeAnimatorController);
            // The ghost shares the player's controller and copies IdleIndex, Status and InGuard;
            // ChangeIdle is also expected true even though the player never set it.
            Assert.Equal(new object[] { 2, 1, true, true },
                new object[] { animator.GetInteger("IdleIndex"), animator.GetInteger("Status"), animator.GetBool("InGuard"), animator.GetBool("ChangeIdle") });

            // Showing at another point on the x axis leaves the initial position, so the 0.8 moved
            // coefficient scales the ghost to 0.8 on every axis.
            ghost.Show(new Vector3(4f, 0f, 0f));
            Assert.False(ghost.AtInitialPos);
            Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), root.transform.localScale);
            // Two plays of the selection clip are expected by this point.
            Assert.Equal(2, PlayedCount("GameSessionRabbidsMovePositionSelection"));

            // A target with non-zero y and z is ignored: the position stays at (4, 0, 0) and no
            // further selection clip plays.
            ghost.Show(new Vector3(4f, 5f, 1f));
            Assert.Equal(new Vector3(4f, 0f, 0f), root.transform.position);
            Assert.Equal(2, PlayedCount("GameSessionRabbidsMovePositionSelection"));
        }

        /// <summary>
        /// Exposes the protected StopParticleLooping so a test can end a looping effect.
        /// </summary>
        private class StoppableFx : AutonomousFx
        {
            public void Stop()
            {
                StopParticleLooping();
            }
        }

        /// <summary>
        /// Builds an effect whose particles last 0.5 s, looping or not, and activates the root only
        /// after _globalParticleSystem is injected.
        /// </summary>
        private static StoppableFx BuildFx(bool loop)
        {
            var root = new GameObject("Fx");
            root.SetActive(false);
            var fx = root.AddComponent<StoppableFx>();
            var particles = Child<ParticleSystem>(root, "Particles");
            particles.duration = 0.5f;
            particles.loop = loop;
            Engine.SetField(fx, "_globalParticleSystem", particles);
            root.SetActive(true);
            return fx;
        }

        [Fact]
        public void AutonomousFx_DestroysItselfOnceItsParticlesAreDone_AndALoopingOneOnlyOnceStopped()
        {
            GameObject once = BuildFx(false).gameObject;
            StoppableFx looping = BuildFx(true);

            // The one-shot effect must survive the first five frames and be destroyed within one
            // second; Unity's overloaded equality makes a destroyed object compare equal to null.
            once.GetComponent<AutonomousFx>().PlayFx();
            looping.PlayFx();
            Engine.RunFrames(5);
            Assert.True(once != null);
            Assert.True(Engine.RunUntil(() => once == null, 1f));

            // A looping effect must still exist after 100 frames, and it is destroyed within a
            // second only after Stop. Its GameObject is captured before Stop, so the wait has an
            // object to watch.
            Engine.RunFrames(100);
            GameObject loopingObject = looping.gameObject;
            Assert.True(loopingObject != null);
            looping.Stop();
            Assert.True(Engine.RunUntil(() => loopingObject == null, 1f));
        }
    }
}
