using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DeerKillCompletesTheFirstQuest ()
	{
		World.Start ();
		World.Get<QuestManager> ("Manager").updateQuest ("Deer(Clone)");

		Assert.Equal (10, PreviewLabs.PlayerPrefs.GetInt ("totalCoins"));
		Assert.Equal (20f, ExperienceManager.totalExpEarned);
		Assert.Equal (1, ExperienceManager.currentExpLevel);
		Assert.Equal ("Quest: 2 / 20", World.Get<UnityEngine.UI.Text> ("lbl_questNumber").text);
	}

	[Fact]
	public void TypedSessionHuntsADeer ()
	{
		World.Start ();
		World.CloseTutorial ();
		World.Run ("stick 0 1", "wait 1.3", "stick 0 0", "wait 0.5", "send PlayerWolf playerAttack", "wait 1", "send PlayerWolf playerAttack", "wait 1");

		Assert.Contains ("lbl_questNumber: Quest: 2 / 20", World.Screen ());
		Assert.True (World.Logged ("Sound: PREYDEATHSOUND"));
		Assert.Empty (Host.errors);
	}
}
