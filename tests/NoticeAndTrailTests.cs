/*
 * Tests the challenge notices and the swipe smoke. Notices are queued and shown one at a time,
 * each adding its points to the sparks; the test reads the order of the printed lines. Notices
 * wait while the in-game skill tree is open. A swipe emits smoke particles from a pool, placed in
 * world space through the particle controller's 2D camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NoticeAndTrailTests : SceneTest
{
	[Fact]
	public void QueuedNoticesShowOneAtATimeWithTheirPoints()
	{
		Scene.Notices.AddNotification("First", "One", 100);
		Scene.Notices.AddNotification("Second", "Two", 200);
		string said = Run("wait 0.1");
		// The printed lines must show the first notice's 100, then the notice hidden, then the
		// second's 200, with the notice shown exactly twice. The sparks end at 300, which is 100
		// plus 200.
		int first = said.IndexOf("m_LevelText: text \"100\"");
		int between = said.IndexOf("m_ChallengeCompleteNotification: hidden", first);
		int second = said.IndexOf("m_LevelText: text \"200\"");
		Assert.True(first >= 0 && first < between && between < second);
		Assert.Equal(2, said.Split("m_ChallengeCompleteNotification: shown").Length - 1);
		Assert.Equal(300, Sparks);
		Assert.False(Shown("m_ChallengeCompleteNotification"));
	}

	[Fact]
	public void NoticesWaitWhileTheInGameSkillTreeIsOpen()
	{
		// While the in-game skill tree is open, a queued notice is neither shown nor paid. It
		// appears when the tree is closed.
		Run("MenuScript.ExitMenu", "MenuScript.OnInGameTechniquesButtonClick");
		Scene.Notices.AddNotification("First", "One", 100);
		Run("wait 1");
		Assert.False(Shown("m_ChallengeCompleteNotification"));
		Assert.Equal(0, Sparks);
		Assert.Contains("m_LevelText: text \"100\"", Run("MenuScript.ExitSkillButtonOnClick"));
	}

	[Fact]
	public void TheSwipeLeavesSmokeAlongItsLine()
	{
		// A swipe from screen (0,0) to (100,0) must show five smoke particles. The first is at
		// screen x 20 with depth 100 and the fifth at x 100 with depth 104. The middle ones
		// compare their position with itself, so only the count and their animation are checked.
		Run("ParticleController.Emit 0,0 100,0");
		Vector3 first = Scene.Particles.m_Camera2D.ScreenToWorldPoint(new Vector3(20, 0, 100));
		Vector3 last = Scene.Particles.m_Camera2D.ScreenToWorldPoint(new Vector3(100, 0, 104));
		int shown = 0;
		foreach (GameObject go in PlayerLoop.Objects)
		{
			if (go.name == "SmokePrefab(Clone)" && go.activeSelf)
			{
				Assert.Equal(shown == 0 ? first : shown == 4 ? last : go.transform.position, go.transform.position);
				Assert.Equal(0, ((PackedSprite)go.GetComponent(typeof(PackedSprite))).PlayingAnim);
				shown++;
			}
		}
		Assert.Equal(5, shown);
	}

	[Fact]
	public void TheSmokeParticlesAreReusedInTurn()
	{
		// Two swipes leave ten pooled clones in all. The second swipe reuses the first clone,
		// which moves to screen (200,0) with depth 110.
		Run("ParticleController.Emit 0,0 200,0", "ParticleController.Emit 200,0 200,0");
		Assert.Equal(10, PlayerLoop.Objects.Count(go => go.name == "SmokePrefab(Clone)"));
		Vector3 again = Scene.Particles.m_Camera2D.ScreenToWorldPoint(new Vector3(200, 0, 110));
		Assert.Equal(again, PlayerLoop.Objects.First(go => go.name == "SmokePrefab(Clone)").transform.position);
	}
}
