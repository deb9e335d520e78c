/*
 * Runs one gameplay scene. Awake gathers each child of totalLevels_Parent as a level object, reads
 * the selected and unlocked level numbers from PlayerPrefs, activates the selected level and
 * starts a two-second loading screen, which ends in that level's cutscene or its objective dialog.
 * Start then sets up the player, its health and the visible controls for level numbers 1 to 10.
 * Other scripts report progress through the static gsh. Pause, store, fail and complete freeze
 * play by setting Time.timeScale near zero, and level_complete_or_fail_event makes the first fail
 * or complete result final.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Invector.CharacterController;
using Invector.ItemManager;
using TacticalAI;
/// <summary>
/// Implements IGSSInAppPurchases so that GSSInAppPurchases.PurchaseItem can report back to this
/// instance through PurchaseSuccessful and PurchaseFailed.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour, IGSSInAppPurchases {

	[Header ("### Objective Screen ###")]
	public GameObject objective_dailoug;
	public Text objectives;
	/// <summary>
	/// Set when the primary objective is shown and never cleared in this class. After that, every
	/// OK press hides the gameplay buttons for two seconds, including presses on secondary
	/// objectives.
	/// </summary>
	public bool showingPrimaryObjectives;

	[Header ("### Assign Gameplay Button ###")]
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	/// <summary>
	/// Turned on once every enemy in level 4 is down. BombCutSceneTrigger10 does the same job for
	/// level 10.
	/// </summary>
	public GameObject BombCutSceneTrigger;
	public GameObject BombCutSceneTrigger10;

	[Header ("### Loading Screen ###")]
	public GameObject loadingScreenObject;

	[Header ("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;

	[Header ("### Level Failed Dialoug ###")]
	public GameObject level_fail;

	[Header ("### Level Complete Dialoug ###")]
	public GameObject level_complete;
	/// <summary>
	/// Revealed when every enemy in level 5 is down.
	/// </summary>
	public GameObject SecretDocument;

	[Header ("### Total Levels in Scene ###")]
	[Header ("-- No need to assign levels here automatically assigned on runtime --")]
	[SerializeField]
	private GameObject[] totalLevels;
	public GameObject totalLevels_Parent;
	/// <summary>
	/// Indexed by level number, like totalLevels. The selected entry is switched off one second
	/// after Start and switched back on when the objective dialog is dismissed.
	/// </summary>
	public GameObject[] EnemiesLevelWise;
	public GameObject GenericCutscene;

	[Header ("### Other Gameplay Variables ###")]
	public bool level_complete_or_fail_event;
	/// <summary>
	/// Makes showAds send its result interstitial request at most once per scene.
	/// </summary>
	public bool displayAdsOnce;
	/// <summary>
	/// Polled in LateUpdate. Setting this or level_fail_test to true opens the matching dialog once
	/// and clears the flag.
	/// </summary>
	public bool level_complete_test;
	public bool level_fail_test;
	public GameObject rate_us_dialoug;
	public GameObject PlantBombDialogue;
	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;

	/// <summary>
	/// Assigned in Awake. Update_Target and DialogueDelay reach the handler through it.
	/// </summary>
	public static Gameplay_Script_Handler gsh;

	public GameObject CF2Canvas;
	public GameObject ShooterThirdPerson;
	public GameObject ThirdPersonCamera;
	public GameObject AimCanvas;
	public GameObject CrossHAirCanvas;
	public GameObject ThirdPersonUI;
	public GameObject ShootButtons;
	public GameObject ActionButtons;
	public GameObject JumpButton;
	public GameObject Joystick;
	public GameObject WalkButton;
	public GameObject SprintRFPS;
	public GameObject EnemiesCounter;
	public GameObject PickupCounter;
	public GameObject Map;
	public GameObject MapButton;
	public GameObject Gun;
	public GameObject StoreDialog;

	public GameObject FreezeSprintButton;
	public bool SprintLockedChecker;
	public bool IsFreezed;
	public bool IsWalk;
	public bool IsSprintRFPs;
	public vShooterWeapon Weapon;

	public GameObject Tutorial;
	public GameObject TutorialJoystick;

	public GameObject InAppScreen;
	public GameObject StoreButton;

	public GameObject ArmourBodyMeshes;
	public GameObject ArmourJacket;

	public GameObject MapZoomed;
	public bool ZoomMap;
	public bool UnZoomMap;

	/// <summary>
	/// Not changed in this class. TotalCountCheck completes the level only when this value is
	/// exactly 8.
	/// </summary>
	public int Level2CollectionProps;
	public bool Safer;
	public bool Danger;

	//################################################ AWAKE FUNCTION ############################################################################

	void Awake ()
	{
		// Assigned first because loadNextLevel below activates a level object. Its components'
		// Awake and OnEnable run during that SetActive call.
		gsh = this;


		PlayerPrefs.SetInt ("Coming_From_OtherScene", 1);
		// Sized from the current child count. For example, a parent with 11 children gives indexes
		// 0–10, which covers level numbers up to 10.
		totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
		for (int i = 0; i < totalLevels_Parent.transform.childCount; i++) {
			totalLevels [i] = totalLevels_Parent.transform.GetChild (i).gameObject;
		}
		// The sound manager is optional. When present, it switches to gameplay music and its
		// AudioListener is turned back on, because the fail and complete dialogs turn it off.
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.gpSound);
			SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled =true;
		}

		// Defaults to 1 when no level has been saved.
		selectedLevel_Prefs = PlayerPrefs.GetInt (MyGameConstants.currentLevelPref, 1);
		Debug.Log ("Hide Banner and Log Screen Event Call Sent");
		ConsoliGSSUtills.logScreen ("User started playing : " + selectedLevel_Prefs);
		ConsoliGSSUtills.hideBanner ();

		unlockedLevel_Prefs = PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1);
		// Time.timeScale carries across scene loads, and the result and pause paths can leave it
		// near zero, so it is reset here.
		Time.timeScale = 1;

		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		// The level is activated only when its number is a valid index. For example, with 11
		// children, levels 1–10 pass.
		if (selectedLevel_Prefs < totalLevels.Length) {
			loadNextLevel (selectedLevel_Prefs);
		}

		if (selectedLevel_Prefs == 1) {
			MapZoomed.SetActive (false);
			MapButton.SetActive (false);
		}


		StartCoroutine (loadScreenDisplay ());
	}


	void OnEnable ()
	{
		ConsoliAds.onRewardedVideoAdShownEvent += GiveReward;
	}

	void OnDisable ()
	{
		ConsoliAds.onRewardedVideoAdShownEvent -= GiveReward;
	}

	IEnumerator EnemiesOff ()
	{
		yield return new WaitForSeconds (1.0f);
		EnemiesLevelWise [selectedLevel_Prefs].SetActive (false);
	}

	/// <summary>
	/// Each level number has its own branch. Every branch moves the player to child 0 of its level
	/// object and sets health and controls. Levels 3, 4, 6, 8 and 10 show the joystick, enable
	/// TargetScript and vItemManager, and look up the weapon after two seconds. Levels 5, 7 and 9
	/// hide the joystick and shoot buttons. Level 2 is the pickup level. Numbers outside 1–10 match
	/// no branch but still schedule EnemiesOff.
	/// </summary>
	void Start ()
	{
		if (selectedLevel_Prefs == 1) {
			// Child 0 of each level object supplies the spawn position and rotation.
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			Joystick.SetActive (false);
			FreezeSprintButton.SetActive (false);
			WalkButton.SetActive (false);
		}

		if (selectedLevel_Prefs == 2) {
			// ButtonActivations turns the full HUD on first, and the lines after it switch off
			// what this level does not use. Reversing that order would leave the enemy counter
			// visible.
			ButtonActivations ();
			EnemiesCounter.SetActive (false);
			PickupCounter.SetActive (true);
			FreezeSprintButton.SetActive (false);
			WalkButton.SetActive (false);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			ShootButtons.SetActive (false);
			// Child 2 of ShootButtons is also switched off on its own, so it stays hidden even if
			// its parent is shown again later.
			ShootButtons.transform.GetChild (2).gameObject.SetActive (false);
			// Overrides this level's health and stamina three seconds in.
			StartCoroutine(PlayerHealthNStamina());
		}

		if (selectedLevel_Prefs == 3) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 100f;
			StartCoroutine(ReferencingCurrentWeapon());
			ButtonActivations ();
			Joystick.SetActive (true);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			FreezeSprintButton.SetActive (false);
			Debug.Log ("Here Too");
			ShooterThirdPerson.GetComponent<TargetScript>().enabled = true;
			ShooterThirdPerson.GetComponent<vItemManager>().enabled = true;

		}

		if (selectedLevel_Prefs == 4) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 100f;
			StartCoroutine(ReferencingCurrentWeapon());
			ButtonActivations ();
			Joystick.SetActive (true);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			FreezeSprintButton.SetActive (false);
			Debug.Log ("Here Too");
			ShooterThirdPerson.GetComponent<TargetScript>().enabled = true;
			ShooterThirdPerson.GetComponent<vItemManager>().enabled = true;

		}

		if (selectedLevel_Prefs == 5) {
			// Maximum health varies by level: 80 here, 70 on level 6, 90 on level 8, 110 on level
			// 9 and 120 on level 10.
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 80f;
			ButtonActivations ();
			Joystick.SetActive (false);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation;
			ShootButtons.SetActive (false);
			ActionButtons.SetActive (false);
			ShootButtons.transform.GetChild (2).gameObject.SetActive (false);
		}

		if (selectedLevel_Prefs == 6) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 70f;
			StartCoroutine(ReferencingCurrentWeapon());
			ButtonActivations ();
			Joystick.SetActive (true);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			FreezeSprintButton.SetActive (false);
			Debug.Log ("Here Too");
			ShooterThirdPerson.GetComponent<TargetScript>().enabled = true;
			ShooterThirdPerson.GetComponent<vItemManager>().enabled = true;

		}

		if (selectedLevel_Prefs == 7) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 100f;
			ButtonActivations ();
			Joystick.SetActive (false);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ShootButtons.SetActive (false);
			ActionButtons.SetActive (false);
			ShootButtons.transform.GetChild (2).gameObject.SetActive (false);
		}

		if (selectedLevel_Prefs == 8) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 90f;
			StartCoroutine(ReferencingCurrentWeapon());
			ButtonActivations ();
			Joystick.SetActive (true);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			FreezeSprintButton.SetActive (false);
			Debug.Log ("Here Too");
			ShooterThirdPerson.GetComponent<TargetScript>().enabled = true;
			ShooterThirdPerson.GetComponent<vItemManager>().enabled = true;

		}

		if (selectedLevel_Prefs == 9) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 110f;
			ButtonActivations ();
			Joystick.SetActive (false);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ShootButtons.SetActive (false);
			ActionButtons.SetActive (false);
			ShootButtons.transform.GetChild (2).gameObject.SetActive (false);
		}

		if (selectedLevel_Prefs == 10) {
			ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 120f;
			StartCoroutine(ReferencingCurrentWeapon());
			ButtonActivations ();
			Joystick.SetActive (true);
			ShooterThirdPerson.transform.position = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.position; 
			ShooterThirdPerson.transform.rotation = totalLevels_Parent.transform.GetChild (selectedLevel_Prefs).GetChild (0).transform.rotation; 
			ActionButtons.SetActive (false);
			FreezeSprintButton.SetActive (false);
			Debug.Log ("Here Too");
			ShooterThirdPerson.GetComponent<TargetScript>().enabled = true;
			ShooterThirdPerson.GetComponent<vItemManager>().enabled = true;

		}

		// Runs for every level number, including ones that matched no branch above.
		StartCoroutine(EnemiesOff ());
	}

	/// <summary>
	/// After two scaled seconds, finds the object named equipPoint and stores it in Gun, with its
	/// child vShooterWeapon stored in Weapon. GameObject.Find only returns active objects.
	/// </summary>
	IEnumerator ReferencingCurrentWeapon()
	{
		yield return new WaitForSeconds(2f);
		Gun = GameObject.Find("equipPoint");
		Weapon = Gun.GetComponentInChildren<vShooterWeapon>();
	}

	/// <summary>
	/// Leaves the player at 60 of 100 health and stamina, with stamina recovery set to zero.
	/// </summary>
	IEnumerator PlayerHealthNStamina()
	{
		yield return new WaitForSeconds(3f);
		ShooterThirdPerson.GetComponent<vThirdPersonController>().maxHealth = 100f;
		ShooterThirdPerson.GetComponent<vThirdPersonController>().maxStamina = 100f;
		ShooterThirdPerson.GetComponent<vThirdPersonController>().currentHealth = 60f;
		ShooterThirdPerson.GetComponent<vThirdPersonController>().currentStamina = 60f;
		ShooterThirdPerson.GetComponent<vThirdPersonController>().staminaRecovery = 0f;
	}

	public void TotalCountCheck(){
		if (Level2CollectionProps == 8) {
			StartCoroutine (Delayed_LevelComplete ());
		}
	}

	/// <summary>
	/// Toggles the zoomed map on any level except 1.
	/// </summary>
	public void MapZoomer(){
		if (selectedLevel_Prefs != 1) {
			if (MapZoomed.activeInHierarchy) {
				MapZoomed.SetActive(false);
			} else if(!MapZoomed.activeInHierarchy){
				MapZoomed.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Turns on the player, its camera and the full HUD. Callers switch off the parts they do not
	/// need afterwards.
	/// </summary>
	public void ButtonActivations()
	{
		Debug.Log ("Here");
		CF2Canvas.SetActive (true);
		ShooterThirdPerson.SetActive (true);
		ThirdPersonCamera.SetActive (true);
		AimCanvas.SetActive (true);
		CrossHAirCanvas.SetActive (true);
		ThirdPersonUI.SetActive (true);
		EnemiesCounter.SetActive (true);
		Map.SetActive (true);
		MapButton.SetActive (true);
	}

	/// <summary>
	/// Activates only the level at the given index. The other level children keep whatever active
	/// state the scene gave them.
	/// </summary>
	void loadNextLevel (int levelNumber)
	{
		totalLevels [levelNumber].SetActive (true);
	}

	/// <summary>
	/// Undoes StoreOpened: resumes music, shows the gameplay buttons again and restores normal
	/// speed.
	/// </summary>
	public void CloseStore()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		show_all_game_play_buttons ();
		StoreDialog.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Shows the loading screen for two scaled seconds, then opens either the primary objective or
	/// the level's own cutscene coroutine. That coroutine is started on this component, so it stops
	/// if this handler's GameObject is deactivated.
	/// </summary>
	IEnumerator loadScreenDisplay ()
	{
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		loadingScreenObject.SetActive (false);

		if (!totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().containsCutScene) {
			showPrimaryObjectives ();
		}else {
			StartCoroutine(totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().cutSceneInitilized ());
		}
	}

	/// <summary>
	/// Fills the dialog with the level's primary objective and sets the flag that
	/// Ok_dailoug_pressed checks.
	/// </summary>
	void initializeObjective_Text ()
	{
		objectives.text = totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().objectiveText;
		objective_dailoug.SetActive (true);
		showingPrimaryObjectives = true;
	}
	/// <summary>
	/// Shows secondary objective number objectiveIndex from the level's secObjective list, and
	/// leaves showingPrimaryObjectives unchanged.
	/// </summary>
	void initializeObjective_Text (int objectiveIndex)
	{
		objectives.text = totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().secObjective [objectiveIndex];
		objective_dailoug.SetActive (true);
	}
	public LevelViewModel_Handler returnCurrentLevelViewModel ()
	{
		return totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ();
	}
	public void showPrimaryObjectives ()
	{
		initializeObjective_Text ();
	}
	public void showSecondaryObjectives(int objectiveIndex)
	{
		initializeObjective_Text (objectiveIndex);
	}
	void LateUpdate ()
	{
		// Unity reports the Android back button as KeyCode.Escape, so either one pauses the game.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			pause_game_play ();
		}

		if (level_complete_test) {
			level_complete_test = false;
			level_complete_dailoug ();
		}

		if (level_fail_test) {
			level_fail_test = false;
			level_fail_dailoug ();
		}
		
	}

	/// <summary>
	/// Started by other scripts. It opens the fail dialog three scaled seconds later, unless a
	/// result has already latched.
	/// </summary>
	public IEnumerator LevelFailDelayed()
	{
		yield return new WaitForSeconds (3f);
		level_fail_dailoug ();
	}

	public void rateUSButton(){
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}

		ConsoliGSSUtills.logScreen ("User Rated from Gameplay");
		Application.OpenURL (ConsoliAds.Instance.RateUsURL());
	}

	/// <summary>
	/// Logs the same screen event as rateUSButton, then opens the feedback email.
	/// </summary>
	public void DislikeButton(){
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}

		ConsoliGSSUtills.logScreen ("User Rated from Gameplay");
		ConsoliGSSUtills.sendFeedbackEmail ();
	}

	public void hide_all_game_play_buttons ()
	{
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}
	public void show_all_game_play_buttons ()
	{
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}



	/// <summary>
	/// Dismisses the objective and turns the level's enemies back on after EnemiesOff hid them. On
	/// level 1, if the level has a cutscene and the player is still inactive, OKObjective is called
	/// on the CuTsceneHeli component of level child 1. Once the player is active, the tutorial is
	/// shown instead.
	/// </summary>
	public void Ok_dailoug_pressed ()
	{
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}

		EnemiesLevelWise [selectedLevel_Prefs].SetActive (true);
		if (selectedLevel_Prefs != 1) {
			MapZoomed.SetActive (false);
		}
		
		objective_dailoug.SetActive (false);

		if (selectedLevel_Prefs == 1) {
			if (totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().containsCutScene && !ShooterThirdPerson.activeInHierarchy) {
				totalLevels [selectedLevel_Prefs].GetComponent<LevelViewModel_Handler> ().transform.GetChild (1).GetComponent<CuTsceneHeli> ().OKObjective ();
			} else if (ShooterThirdPerson.activeInHierarchy) {
				Tutorial.SetActive (true);
				Debug.Log ("Tutorial Off");
			}
		}


		if (showingPrimaryObjectives) {
			StartCoroutine (disable_game_play_buttons_on_start (2.0f));
		}
	}

	/// <summary>
	/// Hides the gameplay buttons, then shows them again after the given scaled delay, for example
	/// 2 seconds.
	/// </summary>
	IEnumerator disable_game_play_buttons_on_start (float disable_time)
	{
		hide_all_game_play_buttons ();
		yield return new WaitForSeconds (disable_time);
		show_all_game_play_buttons ();
	}

	/// <summary>
	/// Hides the controls and slows time to near zero. Scaled waits started now stall until
	/// CloseStore or a purchase button restores speed 1.
	/// </summary>
	public void StoreOpened()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop();

		}
		hide_all_game_play_buttons ();
		Time.timeScale = 0.0000001f;
		StoreDialog.SetActive (true);
	}

	public void pause_game_play ()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Stop ();
		}
		hide_all_game_play_buttons ();
		// The pause itself lands 1.2 scaled seconds later. The dialog shows immediately, while the
		// game keeps running briefly; resume_game_play stops it by name.
		StartCoroutine ("delayedTimeScaler_Pause");
		pause_dailoug.SetActive (true);
	}

	/// <summary>
	/// Called with kill counts. On any level except 1, it writes "killed / total" into the counter,
	/// for example "3 / 7". When the two match, levels 4 and 10 turn on their bomb trigger and
	/// level 5 reveals the document, each showing secondary objective 0 after 1.2 s. Every other
	/// level goes to Delayed_LevelComplete.
	/// </summary>
	public void Update_Target (int killed, int total)
	{
		if (gsh.selectedLevel_Prefs != 1) {
			EnemiesCounter.transform.GetChild(0).GetChild(0).GetComponent<Text> ().text = killed + " / " + total;

			if (killed == total) {
				if (selectedLevel_Prefs != 4 && selectedLevel_Prefs != 5 && selectedLevel_Prefs != 10) {
					StartCoroutine (Delayed_LevelComplete ());
				} else if (selectedLevel_Prefs == 4) {
					BombCutSceneTrigger.SetActive (true);
					StartCoroutine (DialogueDelay ());
				} else if (selectedLevel_Prefs == 10) {
					BombCutSceneTrigger10.SetActive (true);
					StartCoroutine (DialogueDelay ());
				} else if (selectedLevel_Prefs == 5) {
					SecretDocument.SetActive (true);
					StartCoroutine (DialogueDelay ());
				}
			}
		}
	}

	/// <summary>
	/// Waits 1.2 scaled seconds, then opens secondary objective 0 through gsh.
	/// </summary>
	IEnumerator DialogueDelay()
	{
		yield return new WaitForSeconds (1.2f);
		gsh.showSecondaryObjectives(0);
	}

	/// <summary>
	/// Sends the player straight to the delayed completion path.
	/// </summary>
	public void PlayerNoPotion()
	{
		StartCoroutine (Delayed_LevelComplete ());

	}

	/// <summary>
	/// On levels 3, 6 and 8, GenericCutscene's first child is placed at the player and played at
	/// half speed. Its 2.2 scaled seconds last about 4.4 real seconds. Every level then waits 2
	/// more scaled seconds before level_complete_dailoug runs.
	/// </summary>
	public IEnumerator Delayed_LevelComplete ()
	{
		if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 6) {
			GenericCutscene.transform.GetChild (0).transform.position = ShooterThirdPerson.transform.position;
			GenericCutscene.transform.GetChild (0).transform.rotation = ShooterThirdPerson.transform.rotation;
			GenericCutscene.SetActive (true);
			Time.timeScale = 0.5f;
			yield return new WaitForSeconds (2.2f);
			Time.timeScale = 1f;
		}
		yield return new WaitForSeconds (2f);
		Debug.Log ("LevelComplete");
		FreezeSprintButton.SetActive (false);
		level_complete_dailoug ();
	}

	/// <summary>
	/// After 1.2 scaled seconds, freezes play and requests the pause interstitial.
	/// </summary>
	IEnumerator delayedTimeScaler_Pause ()
	{
		yield return new WaitForSeconds (1.2f);
		Time.timeScale = 0.0000001f;
		Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
		ConsoliGSSUtills.showAd (3);
	}

	public void resume_game_play ()
	{
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		// StopCoroutine with a name only stops coroutines started with the same string. Resuming
		// within 1.2 s therefore cancels both the freeze and the ad request.
		StopCoroutine ("delayedTimeScaler_Pause");
		show_all_game_play_buttons ();
		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
	}
	/// <summary>
	/// Speed is restored before the reload because Time.timeScale survives scene loads.
	/// </summary>
	public void restart_game_play ()
	{
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	/// <summary>
	/// Speed is restored, then scene build index 1 is loaded.
	/// </summary>
	public void home ()
	{
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1;
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// Closes the rate dialog and shows the level-complete dialog instead.
	/// </summary>
	public void not_now_rate ()
	{
		
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		rate_us_dialoug.SetActive (false);
		level_complete.SetActive (true);
	}
	/// <summary>
	/// Runs only before any result has latched. It plays the fail sound, hides the controls, shows
	/// the dialog, deactivates the level object and mutes the sound manager's listener. Play
	/// freezes 1.7 scaled seconds later.
	/// </summary>
	public void level_fail_dailoug ()
	{
		if (!level_complete_or_fail_event) {
			ConsoliGSSUtills.logScreen ("User Failed LevelNo : " + selectedLevel_Prefs);
			Debug.Log ("LevFailhere");
			level_complete_or_fail_event = true;
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop ();
				SoundManager_Script._instance.levelFail_Or_CompleteSound ( SoundManager_Script._instance.levelFail);
			}
			hide_all_game_play_buttons ();
			Handheld.Vibrate ();
			level_fail.SetActive (true);
			totalLevels [selectedLevel_Prefs].SetActive (false);
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled =false;
			}
			StartCoroutine (delayedTimeScaler_CompleteFail ());
		}
	}
	public void level_complete_dailoug ()
	{
		if (!level_complete_or_fail_event) {
			Debug.Log ("LevFailhere");
			level_complete_or_fail_event = true;
			ConsoliGSSUtills.logScreen ("User Completed LevelNo : " + selectedLevel_Prefs);
			// Unlocks the next level only when the saved current level equals the highest unlocked
			// one. For example, current 3 with unlocked 3 becomes unlocked 4, while replaying
			// level 2 with 4 unlocked changes nothing.
			if (PlayerPrefs.GetInt (MyGameConstants.currentLevelPref, 1) == PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1)) {
				
				PlayerPrefs.SetInt (MyGameConstants.unlockedLevelPref, PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1) + 1);
				unlockedLevel_Prefs = PlayerPrefs.GetInt (MyGameConstants.unlockedLevelPref, 1);
			}

			Handheld.Vibrate ();
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop ();
				SoundManager_Script._instance.levelFail_Or_CompleteSound ( SoundManager_Script._instance.levelComplete);
			}
			hide_all_game_play_buttons ();
			level_complete.SetActive (true);
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled =false;
			}
			totalLevels [selectedLevel_Prefs].SetActive (false);
			StartCoroutine (delayedTimeScaler_CompleteFail ());
		}
	}

	/// <summary>
	/// Waits 1.7 scaled seconds at whatever speed is in effect, then freezes play and calls
	/// showAds.
	/// </summary>
	IEnumerator delayedTimeScaler_CompleteFail ()
	{
		yield return new WaitForSeconds (1.7f);
		Time.timeScale = 0.0000001f;
		showAds ();
	}

	public void RewardedVideoShow()
	{
		ConsoliGSSUtills.showRewardedVideo ();
	}

	/// <summary>
	/// Runs on every rewarded-video event while this handler is enabled. It restores speed, adds 30
	/// ammo to the first vShooterWeapon under the player, and hides the store button and the in-app
	/// screen.
	/// </summary>
	public void GiveReward()
	{
		Time.timeScale = 1f;
		ShooterThirdPerson.GetComponentInChildren<vShooterWeapon> ().AddAmmo (30);
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		StoreButton.SetActive (false);
		InAppScreen.SetActive (false);
	}

	/// <summary>
	/// Marks the return from gameplay in PlayerPrefs and loads scene 1. Time.timeScale is not reset
	/// here and carries into that scene.
	/// </summary>
	public void next_button_pressed ()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound ();
		}
		PlayerPrefs.SetString ("Coming_From_GP", "Yes");
		PlayerPrefs.SetInt ("ChartBoastPart", 0);
		SceneManager.LoadScene (1);
	}
	/// <summary>
	/// Requests the fail/complete interstitial at most once per scene, using the displayAdsOnce
	/// latch.
	/// </summary>
	void showAds ()
	{
		if (!displayAdsOnce) {
			displayAdsOnce = true;
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
			Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
			ConsoliGSSUtills.showAd (2);
		}
	}
	/////////////Inapppurchase work handler 
	public void handlerIAPItem(string id){
		GSSInAppPurchases.PurchaseItem(id,this);
	}

	/// <summary>
	/// Restores normal speed when the failed ID matches SKU entry 2, 3 or 4. Any other ID leaves
	/// Time.timeScale unchanged.
	/// </summary>
	public void PurchaseFailed(string Id)
	{
		if(GSSInAppPurchases.instance.SKUS[2].ID.Equals(Id))
		{
			Time.timeScale = 1f;
			Debug.Log("######################## 150 Ammos InApp Canceled ###########################");


		}

		if(GSSInAppPurchases.instance.SKUS[3].ID.Equals(Id))
		{
			Time.timeScale = 1f;
			Debug.Log("######################## 250 Ammos InApp Canceled ###########################");


		}

		if(GSSInAppPurchases.instance.SKUS[4].ID.Equals(Id))
		{
			Time.timeScale = 1f;
			Debug.Log("######################## 5000 Ammos InApp Canceled ###########################");


		}
	}

	/// <summary>
	/// Each SKU entry grants a fixed amount of ammo: entry 2 gives 150, entry 3 gives 250 and entry
	/// 4 gives 5000. The ammo goes to the first vShooterWeapon under the player, and speed is
	/// restored.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
	
		if(Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
		{
			ConsoliGSSUtills.logScreen ("150 Ammos In Apps Purchased Successfully");
			ShooterThirdPerson.GetComponentInChildren<vShooterWeapon> ().AddAmmo(150);
			Time.timeScale = 1f;

		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
		{
			ConsoliGSSUtills.logScreen ("250 Ammos In Apps Purchased Successfully");
			ShooterThirdPerson.GetComponentInChildren<vShooterWeapon> ().AddAmmo (250);
			Time.timeScale = 1f;

		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[4].ID))
		{
			ConsoliGSSUtills.logScreen ("5000 In Apps Purchased Successfully");
			ShooterThirdPerson.GetComponentInChildren<vShooterWeapon> ().AddAmmo (5000);
			Time.timeScale = 1f;

		}

	}

	/// <summary>
	/// Starts the purchase of SKU entry 2, then restores speed and hides the store button right
	/// away, before any purchase result arrives.
	/// </summary>
	public void OneFiftyButton()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		handlerIAPItem(GSSInAppPurchases.instance.SKUS[2].ID);
		StoreButton.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Same flow as OneFiftyButton, for SKU entry 3.
	/// </summary>
	public void TwoFiftyButton()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		handlerIAPItem(GSSInAppPurchases.instance.SKUS[3].ID);
		StoreButton.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Same flow as OneFiftyButton, for SKU entry 4.
	/// </summary>
	public void FiveThousandButton()
	{
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
			SoundManager_Script._instance.gp_Sound_Resume ();
		}
		handlerIAPItem(GSSInAppPurchases.instance.SKUS[4].ID);
		StoreButton.SetActive (false);
		Time.timeScale = 1f;
	}
}
