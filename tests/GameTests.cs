using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void FirstRunSeedsLevelTimesAndLocks ()
	{
		Engine.Reset ();
		new GameObject ("GlobalGameObject", typeof (GlobalGameObject));
		Engine.Frame (1 / 60f);
		Assert.Equal (200, PlayerPrefs.GetFloat ("Level1Time"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2Locked"));
	}
}
