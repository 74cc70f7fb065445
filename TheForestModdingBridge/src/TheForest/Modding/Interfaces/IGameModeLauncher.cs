/*
 * Describes a plugin's starter prefab and script name, whether it supports single- or multiplayer,
 * and a bool-returning launch call for each.
 */
using UnityEngine;

namespace TheForest.Modding.Interfaces
{
    /// <summary>plugin entry point</summary>
    public interface IGameModeLauncher
    {
		GameObject StarterPrefab { get; }

		string StarterScript { get; }

		bool CanLaunchInSingleplayer { get; }

		bool CanLaunchInMultilayer { get; }

		bool LaunchInSingleplayer();

		bool LaunchInMultilayer();
	}
}
