/*
 * Drives mission 3 through the pause, restart, home, store, purchase, rewarded-video and rating
 * buttons using the Play, Then and Printed helpers. After these steps it checks dialog visibility,
 * time scale, scene index and weapon ammo. Each test begins with its own Play call, and a restart
 * replaces the handler that call returned.
 */
using Invector.ItemManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MissionFlowTests;

public class PauseStoreTests {

	/// <summary>
	/// Looks the weapon up again on every call, so after a restart it finds the new player's
	/// weapon.
	/// </summary>
	static vShooterWeapon Weapon (Gameplay_Script_Handler gsh)
	{
		return gsh.ShooterThirdPerson.GetComponentInChildren<vShooterWeapon> ();
	}

	[Fact]
	public void PauseShowsTheDialogThenFreezesWithAdSlot3AndResumeGoesBack ()
	{
		var gsh = Play (3, "wait 2.1", "click pause_game_play");
		Assert.True (gsh.pause_dailoug.activeSelf);
		Assert.False (gsh.gp_1.activeSelf);
		// Slot 3's ad request is expected during the 1.3-second wait after the click, and the
		// frozen time scale is checked only once that wait ends.
		Assert.Contains ("showAd 3", Printed (() => Then ("wait 1.3")));
		Assert.Equal (0.0000001f, Time.timeScale);
		Then ("click resume_game_play");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (gsh.pause_dailoug.activeSelf);
		Assert.True (gsh.gp_1.activeSelf);
		Then ("key Escape");
		Assert.True (gsh.pause_dailoug.activeSelf);
		// A resume before the pause lands stops it.
		Then ("click resume_game_play", "wait 1.3");
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheSceneFreshAndHomeLoadsScene1 ()
	{
		var old = Play (3, "wait 2.1");
		Then ("click restart_game_play");
		var gsh = MissionScene.Handler ();
		// A restart builds a new handler, so later checks read it again from MissionScene instead
		// of using the one Play returned.
		Assert.NotSame (old, gsh);
		Assert.True (gsh.loadingScreenObject.activeSelf);
		Then ("wait 2.1");
		Assert.True (gsh.objective_dailoug.activeSelf);
		Then ("click home");
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		Assert.Null (MissionScene.Handler ());
	}

	[Fact]
	public void TheStoreFreezesPlayWhileItIsOpen ()
	{
		var gsh = Play (3, "wait 2.1", "click StoreOpened");
		Assert.Equal (0.0000001f, Time.timeScale);
		Assert.True (gsh.StoreDialog.activeSelf);
		Then ("click CloseStore");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (gsh.StoreDialog.activeSelf);
		Assert.True (gsh.gp_1.activeSelf);
		Assert.True (SoundManager_Script._instance.musicSource.isPlaying);
	}

	[Theory]
	[InlineData ("OneFiftyButton", 2, 150)]
	[InlineData ("TwoFiftyButton", 3, 250)]
	[InlineData ("FiveThousandButton", 4, 5000)]
	public void AnUnpaidPackGrantsNothingAndAPaidOneGrantsItsAmount (string button, int sku, int ammo)
	{
		var gsh = Play (3, "wait 2.1", "click StoreOpened");
		// Even a canceled purchase closes the store: time resumes, the store button hides and ammo
		// stays at zero.
		Assert.Contains ("Canceled", Printed (() => Then ("click " + button)));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0, Weapon (gsh).ammoCount);
		Assert.False (gsh.StoreButton.activeSelf);
		// As the store answers a paid purchase.
		gsh.PurchaseSuccessful (GSSInAppPurchases.instance.SKUS [sku].ID);
		Assert.Equal (ammo, Weapon (gsh).ammoCount);
	}

	[Fact]
	public void ARewardedVideoGivesThirtyAmmoOnceAlsoAfterARestart ()
	{
		var old = Play (3, "wait 2.1", "click StoreOpened", "click RewardedVideoShow");
		Assert.Equal (30, Weapon (old).ammoCount);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (old.StoreButton.activeSelf);
		Assert.False (old.InAppScreen.activeSelf);
		var oldWeapon = Weapon (old);
		Then ("click restart_game_play", "wait 2.1", "click RewardedVideoShow");
		Assert.Equal (30, Weapon (MissionScene.Handler ()).ammoCount);
		// Both the old and the new weapon hold 30, so the reward does not add up across the
		// restart.
		Assert.Equal (30, oldWeapon.ammoCount);
	}

	[Fact]
	public void RatingOpensTheUrlSendsFeedbackOrShowsTheCompleteDialog ()
	{
		var gsh = Play (3, "wait 2.1");
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.RateUsURL (), Printed (() => Then ("click rateUSButton")));
		Assert.Contains ("sendFeedbackEmail", Printed (() => Then ("click DislikeButton")));
		// The rating dialog is opened directly so the not-now button can be tested on its own.
		gsh.rate_us_dialoug.SetActive (true);
		Then ("click not_now_rate");
		Assert.False (gsh.rate_us_dialoug.activeSelf);
		Assert.True (gsh.level_complete.activeSelf);
	}
}
