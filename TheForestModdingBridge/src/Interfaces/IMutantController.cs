/*
 * Declares wave-spawn control, spawn-point setup and a spawner callback, plus read-only lists of
 * spawn points and active enemies. MainSceneBridge.MutantController holds the instance callers
 * use. All list accessors are marked Obsolete except AllSpawnPoints,
 * ActiveInstantSpawnedCannibals, ActiveBabies and ActiveNetCannibals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TheForest.Modding.Bridge.Interfaces
{
	public interface IMutantController
    {
        /// <summary>
        /// Only onoff and auto are required; the rest default to no constant spawn, level 0, a
        /// start delay of 60 and a wave delay of 30.
        /// </summary>
        void WaveSpawn(bool onoff, bool auto, bool constantSpawn = false, int level = 0, int startDelay = 60 /* as in vanilla*/, int waveDelay = 30 /* as in vanilla*/);

        void WaveSpawnPause(bool onoff);

        void SendWave();

        /// <summary>
        /// Takes the candidate points as a list together with a count of the closest points to
        /// skip.
        /// </summary>
        void SetSpawnPoints(List<GameObject> spawnPoints, int skippedClosestPoints);

        /// <summary>
        /// The callback receives an IMutantSpawner and returns a bool; since the spawner's
        /// properties all have setters, the callback can change them.
        /// </summary>
        void SetInitSpawnerCallback(Func<Bridge.Interfaces.IMutantSpawner, bool> callback);

		#region Accessors

		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllSkinnySpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllSkinnyPaleSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllRegularSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllPaintedSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllPaleSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllCreepySpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllSkinnedSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllWorldSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllCaveSpawns { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	AllSleepingSpawns { get; }

		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	ActiveCannibals { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	ActiveCaveCannibals { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	ActiveWorldCannibals { get; }
		[Obsolete("renamed to ...Cannibals")]
		List<GameObject>	ActiveSkinnyCannibals { get; }

		List<GameObject>	AllSpawnPoints { get; }
		List<GameObject>	ActiveInstantSpawnedCannibals { get; }
		List<GameObject>	ActiveBabies { get; }

		List<GameObject>	ActiveNetCannibals { get; }

		#endregion
	}
}
