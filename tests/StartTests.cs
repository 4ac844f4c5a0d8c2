/*
 * Checks that killing a deer completes the first quest, adding coins and experience and moving the
 * quest label to 2 of 20. The kill is either reported straight to the quest manager or reached
 * through a typed command session.
 */
using System;
using System.IO;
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
		// Incomplete lines print the help and the session reads on.
		TextWriter console = Console.Out;
		StringWriter typed = new StringWriter ();
		Console.SetOut (typed);
		World.Run ("stick 1", "send PlayerWolf", "wait soon", "stick 0 1", "wait 1.3", "stick 0 0", "wait 0.5", "send PlayerWolf playerAttack", "wait 1", "send PlayerWolf playerAttack", "wait 1");

		Console.SetOut (console);
		// Each of the three incomplete lines prints the help once, so the text splits on
		// "Commands: " into four parts.
		Assert.Equal (3, typed.ToString ().Split ("Commands: ").Length - 1);
		Assert.Contains ("lbl_questNumber: Quest: 2 / 20", World.Screen ());
		Assert.True (World.Logged ("Sound: PREYDEATHSOUND"));
		Assert.Empty (Host.errors);
	}
}
