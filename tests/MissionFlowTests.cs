using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionFlowTests {

	internal static Gameplay_Script_Handler Play (int level, params string[] commands)
	{
		// Loading destroys the previous scene's handler, and Handler finds the new one by name
		// among active objects.
		MissionScene.Start (level);
		Then (commands);
		return MissionScene.Handler ();
	}

	internal static void Then (params string[] commands)
	{
		foreach (var command in commands) {
			MissionScene.Run (command);
		}
	}

	// What the commands print, as the ad service's stand-in logs there.
	internal static string Printed (Action act)
	{
		// The finally block restores the console even when a command throws, since Run does not
		// catch errors here.
		var was = Console.Out;
		var printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			act ();
		} finally {
			Console.SetOut (was);
		}
		return printed.ToString ();
	}

	[Fact]
	public void OkClosesTheObjectiveAndTheButtonsComeBackAfterTwoSeconds ()
	{
		// A wait turns seconds into frames: Math.Round(2.1 / 0.02) gives 105 frames of 0.02
		// seconds each.
		var gsh = Play (3, "wait 2.1", "click MapZoomer", "click Ok_dailoug_pressed");
		Assert.False (gsh.objective_dailoug.activeSelf);
		Assert.True (gsh.EnemiesLevelWise [3].activeSelf);
		Assert.False (gsh.MapZoomed.activeSelf);
		Assert.False (gsh.gp_1.activeSelf);
		Then ("wait 2.1", "click showSecondaryObjectives 1");
		Assert.True (gsh.gp_1.activeSelf);
		Assert.Equal ("Level 3 secondary objective 1", gsh.objectives.text);
	}

	[Fact]
	public void Level1FliesInThenTheSecondOkStartsTheTutorial ()
	{
		var gsh = Play (1, "wait 2.1");
		// Child 1 of totalLevels_Parent is level 1, and that level's child 1 is the helicopter
		// (child 0 is the spawn).
		var heli = gsh.totalLevels_Parent.transform.GetChild (1).GetChild (1).gameObject;
		Assert.True (heli.activeSelf);
		Assert.False (gsh.objective_dailoug.activeSelf);
		Then ("wait 3");
		Assert.Equal ("Level 1 objective", gsh.objectives.text);
		Then ("click Ok_dailoug_pressed", "wait 2.1");
		Assert.True (gsh.ShooterThirdPerson.activeSelf);
		Assert.False (heli.activeSelf);
		Assert.True (gsh.objective_dailoug.activeSelf);
		Then ("click Ok_dailoug_pressed");
		Assert.True (gsh.Tutorial.activeSelf);
	}

	[Fact]
	public void MapZoomerTogglesTheMapExceptOnLevel1 ()
	{
		var gsh = Play (6, "click MapZoomer");
		Assert.True (gsh.MapZoomed.activeSelf);
		Then ("click MapZoomer");
		Assert.False (gsh.MapZoomed.activeSelf);
		gsh = Play (1, "click MapZoomer");
		Assert.False (gsh.MapZoomed.activeSelf);
	}

	[Theory]
	[InlineData (4, "BombCutSceneTrigger")]
	[InlineData (10, "BombCutSceneTrigger10")]
	[InlineData (5, "SecretDocument")]
	public void AllKilledOnLevels4_5And10ArmsTheGoalInsteadOfCompleting (int level, string goal)
	{
		// Run converts "2" and "5" to Update_Target's parameter types with Convert.ChangeType.
		var gsh = Play (level, "wait 2.1", "click Ok_dailoug_pressed", "click Update_Target 2 5");
		var counter = gsh.EnemiesCounter.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Text> ();
		Assert.Equal ("2 / 5", counter.text);
		Then ("click Update_Target 5 5", "wait 1.3");
		// Reads the goal object by reflection through the field name given in InlineData.
		Assert.True (((GameObject)typeof (Gameplay_Script_Handler).GetField (goal).GetValue (gsh)).activeSelf);
		Assert.Equal ("Level " + level + " secondary objective 0", gsh.objectives.text);
		Then ("wait 5");
		Assert.False (gsh.level_complete.activeSelf);
	}

	[Fact]
	public void Level2IsHurtAtThreeSecondsAndCompletesAtExactlyEightPickupsOrWithNoPotion ()
	{
		var gsh = Play (2, "wait 3.1");
		var player = gsh.ShooterThirdPerson.GetComponent<Invector.CharacterController.vThirdPersonController> ();
		Assert.Equal ((60f, 100f, 60f, 0f), (player.currentHealth, player.maxHealth, player.currentStamina, player.staminaRecovery));
		Then ("set Level2CollectionProps 7", "click TotalCountCheck", "set Level2CollectionProps 9", "click TotalCountCheck", "wait 2.1");
		Assert.False (gsh.level_complete.activeSelf);
		Then ("set Level2CollectionProps 8", "click TotalCountCheck", "wait 2.1");
		Assert.True (gsh.level_complete.activeSelf);
		gsh = Play (2, "click PlayerNoPotion", "wait 2.1");
		Assert.True (gsh.level_complete.activeSelf);
	}

	[Fact]
	public void CompletingLevel3PlaysTheOutroUnlocksLevel4AndShowsOneInterstitial ()
	{
		// Start keeps the larger of the level and this value, so it stays 3 until completion
		// raises it.
		PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPref, 3);
		var gsh = Play (3, "wait 2.1", "click Update_Target 5 5");
		Assert.True (gsh.GenericCutscene.activeSelf);
		Assert.Equal (0.5f, Time.timeScale);
		Then ("wait 6.5");
		Assert.True (gsh.level_complete.activeSelf);
		Assert.False (gsh.totalLevels_Parent.transform.GetChild (3).gameObject.activeSelf);
		Assert.Equal (4, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1));
		var printed = Printed (() => Then ("wait 1.8", "set level_fail_test true", "wait 5"));
		// At a time scale of 1e-7, "wait 5" adds only about 5e-7 scaled seconds, so timed steps
		// barely advance.
		Assert.Equal (0.0000001f, Time.timeScale);
		Assert.Single (Regex.Matches (printed, "showAd 2"));
		Assert.False (gsh.level_fail.activeSelf);
		Then ("click next_button_pressed");
		Assert.Equal (1, UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void AReplayUnlocksNothingAndTheCompleteFlagFiresOnce ()
	{
		// Replaying level 2 leaves this at 4, because Start keeps max(2, 4).
		PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPref, 4);
		// "wait 0.02" is exactly one frame, because Math.Round(0.02 / 0.02) is 1.
		var gsh = Play (2, "set level_complete_test true", "wait 0.02");
		Assert.True (gsh.level_complete.activeSelf);
		Assert.False (gsh.level_complete_test);
		Assert.Equal (4, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1));
	}

	[Fact]
	public void FailShowsAfterThreeSecondsAndALaterCompleteDoesNothing ()
	{
		// 2.9 seconds is 145 frames, which stays short of the three-second delay; the further 0.2
		// seconds passes it.
		var gsh = Play (3, "wait 2.1", "click LevelFailDelayed", "wait 2.9");
		Assert.False (gsh.level_fail.activeSelf);
		Then ("wait 0.2", "click level_complete_dailoug");
		Assert.True (gsh.level_fail.activeSelf);
		Assert.False (gsh.level_complete.activeSelf);
	}
}
