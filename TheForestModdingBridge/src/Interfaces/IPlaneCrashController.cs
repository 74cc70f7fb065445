/*
 * Exposes one call; MainSceneBridge.PlaneCrashController holds the instance.
 */
using UnityEngine;

namespace TheForest.Modding.Bridge.Interfaces
{
	public interface IPlaneCrashController
	{
		void DisablePlaneCrash();
	}
}
