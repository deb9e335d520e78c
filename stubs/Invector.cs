// Stand-in for the third-person character asset (Invector): only the members that the mission handler
// calls. There is no character here, only the values the handler sets and reads.
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : MonoBehaviour {
		public float maxHealth;
		public float maxStamina;
		public float currentHealth;
		public float currentStamina;
		public float staminaRecovery;
	}
}

namespace Invector.ItemManager
{
	public class vItemManager : MonoBehaviour {
	}

	public class vShooterWeapon : MonoBehaviour {

		public int ammoCount;

		public void AddAmmo (int value)
		{
			ammoCount += value;
		}
	}
}
