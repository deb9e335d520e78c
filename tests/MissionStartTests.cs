/*
 * Checks that starting mission 3 and waiting 2.1 seconds hides the loading screen, shows the
 * level's objective, places the player at the spawn with 100 health, leaves the level's enemies
 * inactive and plays the gameplay music clip.
 */
using Invector.CharacterController;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MissionStartTests {

	[Fact]
	public void Level3ShowsItsObjectiveAfterTheLoadingScreen ()
	{
		MissionScene.Start (3);
		MissionScene.Run ("wait 2.1");
		var gsh = MissionScene.Handler ();
		Assert.False (gsh.loadingScreenObject.activeSelf);
		Assert.True (gsh.objective_dailoug.activeSelf);
		Assert.Equal ("Level 3 objective", gsh.objectives.text);
		// The level number 3 doubles as the child index here, and that child's first child gives
		// the expected spawn position.
		var spawn = gsh.totalLevels_Parent.transform.GetChild (3).GetChild (0).position;
		Assert.Equal (spawn, gsh.ShooterThirdPerson.transform.position);
		Assert.Equal (100f, gsh.ShooterThirdPerson.GetComponent<vThirdPersonController> ().maxHealth);
		Assert.False (gsh.EnemiesLevelWise [3].activeSelf);
		Assert.NotNull (gsh.Weapon);
		var music = SoundManager_Script._instance.musicSource;
		Assert.True (music.isPlaying && music.clip == SoundManager_Script._instance.gpSound);
	}
}
