/*
 * Declares task registration: the positional register returns an int token that unregister takes
 * alongside the task, while global and one-shot registration return nothing.
 */
using UnityEngine;
using TheForest.Commons.Delegates;

namespace TheForest.Modding.Bridge.Interfaces
{
	/// <summary>WorkScheduler proxy</summary>
	public interface IWorkScheduler
	{
		void Clear();

		int register(WsTask task, Vector3 position, bool force);

		void registerGlobal(WsTask task, bool force);

		void registerOneShot(WsTask task);

		void Toggle(bool onOff);

		void unregister(WsTask task, int token);

		void unregisterGlobal(WsTask task);
	}
}
