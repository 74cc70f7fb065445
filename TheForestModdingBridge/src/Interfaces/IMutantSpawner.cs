/*
 * Describes one spawner's setup as read-write properties: eleven integer amounts, one per enemy
 * kind, and nine boolean behaviour flags. IMutantController.SetInitSpawnerCallback hands instances
 * of this type to its callback.
 */
using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
	public interface IMutantSpawner
	{
		int AmountMale_skinny { get; set; }
		int AmountFemale_skinny { get; set; }
		int AmountSkinny_pale { get; set; }
		int AmountMale { get; set; }
		int AmountFemale { get; set; }
		int AmountFireman { get; set; }
		int AmountPale { get; set; }
		int AmountArmsy { get; set; }
		int AmountVags { get; set; }
		int AmountBaby { get; set; }
		int AmountFat { get; set; }

		bool Leader { get; set; }
		bool Pale { get; set; }
		bool PaleOnCeiling { get; set; }
		bool Patrolling { get; set; }
		bool WakeUpOnSpawn { get; set; }
		bool EatingOnSpawn { get; set; }
		bool OldMutant { get; set; }
		bool PaintedTribe { get; set; }
		bool SkinnedTribe { get; set; }
	}
}
