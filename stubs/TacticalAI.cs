// Stand-in for the enemy AI asset (TacticalAI): the player's target component, which the mission
// handler only switches on.
using UnityEngine;

namespace TacticalAI
{
	public class TargetScript : MonoBehaviour {
	}
}
