using UnityEngine;
using System.Collections;

/// <summary>
/// Level 1's helicopter intro, at child 1 of the level object. OK on the objective shown over it
/// calls OKObjective, which drops the player off.
/// </summary>
public class CuTsceneHeli : MonoBehaviour {

	public void OKObjective ()
	{
		StartCoroutine (dropPlayer ());
	}

	IEnumerator dropPlayer ()
	{
		// The drop takes 2 seconds, then the player and HUD come on.
		yield return new WaitForSeconds (2f);
		Gameplay_Script_Handler.gsh.ButtonActivations ();
		gameObject.SetActive (false);
		// Shown again, so the next OK finds the player active and starts the tutorial.
		Gameplay_Script_Handler.gsh.showPrimaryObjectives ();
	}
}
