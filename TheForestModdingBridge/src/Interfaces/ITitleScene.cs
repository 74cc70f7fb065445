/*
 * Declares title-screen actions: starting a new game at a difficulty and choosing a slot by
 * number.
 */
using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
	/// <summary>TitleScene proxy</summary>
	public interface ITitleScene
	{
		void OnNewGame(DifficultyModes difficulty);

		void OnSlotSelection(int slotNum);
	}
}
