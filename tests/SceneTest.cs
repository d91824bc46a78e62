using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat;
using Leaderboard;
using UnityEngine;
using Xunit;

// The scene, the clock and the prefs are shared by the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the scene that the example builds, with a fresh store of prefs.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected static readonly LeaderboardServer Server = StartServer();
	protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected MenuScene Scene;

	protected SceneTest()
	{
		Scene = MenuScene.Build(PrefsPath, Server.Url);
	}

	private static LeaderboardServer StartServer()
	{
		LeaderboardServer server = new LeaderboardServer();
		server.Start();
		return server;
	}

	// Quits (the prefs are written) and starts again on the same prefs.
	protected void Restart()
	{
		PlayerPrefsObscured.Save();
		Scene = MenuScene.Build(PrefsPath, Server.Url);
	}

	// Runs the commands; answers what they printed.
	protected string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(c => Scene.Run(c)));
	}

	protected bool Shown(string key) { return Scene.Object(key).activeSelf; }
	protected float X(string key) { return Scene.Object(key).transform.position.x; }
	protected string Text(string key) { return ((SpriteText)Scene.Object(key).GetComponent(typeof(SpriteText))).Text; }
	protected float Alpha(string key) { return ((SpriteText)Scene.Object(key).GetComponent(typeof(SpriteText))).Color.a; }
	protected float Sparks { get { return Scene.Game.m_ScoreManager.GetScore(); } }

	public void Dispose()
	{
		File.Delete(PrefsPath);
		IAP.purchasesSucceed = false;
		FacebookCombo.failRequests = false;
		TwitterCombo.failRequests = false;
		Application.platform = RuntimePlatform.Android;
	}
}
