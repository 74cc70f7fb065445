namespace TheForest.Modding.Bridge
{
	/// <summary>
	/// Static slots for main-scene services; the existing note says MutantController is set on
	/// scene load, so reads before then get null.
	/// </summary>
	public static class MainSceneBridge
	{
		public static Bridge.Interfaces.IPlaneCrashController PlaneCrashController;

		public static Bridge.Interfaces.ILocalPlayer LocalPlayer;

		public static Bridge.Interfaces.IWorkScheduler WorkScheduler;

		/// <summary>initialized upon scene laod (could be a singleton, but hardcoded reference is required to make things <i>fast</i>)</summary>
		public static Bridge.Interfaces.IMutantController MutantController;

		/// <summary>
		/// Only ModTimer lives here, and IModTimerView is marked deprecated.
		/// </summary>
		public static class UI
		{
			public static Bridge.Interfaces.IModTimerView ModTimer;
		}
	}
}
