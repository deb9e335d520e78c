using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on each level object under totalLevels_Parent and holds what the mission handler shows for that
/// level. Child 0 is the spawn point; a level with containsCutScene has its cutscene at child 1.
/// </summary>
public class LevelViewModel_Handler : MonoBehaviour {

	public string objectiveText;
	public string[] secObjective;
	public bool containsCutScene;

	/// <summary>
	/// Started by the mission handler after the loading screen: plays the level's cutscene, then shows
	/// the primary objective.
	/// </summary>
	public IEnumerator cutSceneInitilized ()
	{
		transform.GetChild (1).gameObject.SetActive (true);
		// The cutscene runs for 3 seconds.
		yield return new WaitForSeconds (3f);
		Gameplay_Script_Handler.gsh.showPrimaryObjectives ();
	}
}
