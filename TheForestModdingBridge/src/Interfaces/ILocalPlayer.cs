using UnityEngine;
using TheForest.Commons.Enums;

namespace TheForest.Modding.Bridge.Interfaces
{
    public interface ILocalPlayer
    {
		#region Cheats

		void UnlimitedItems(bool onoff);

		#endregion

		#region Inventory

		/// <summary>
		/// Defaults add 1000 of the item without auto equip; returns whether it was added.
		/// </summary>
		bool AddItem(int itemId, int amount = 1000, bool preventAutoEquip = true);

		/// <summary>
		/// typeMask is a flag mask, so several item types can go in one call.
		/// </summary>
		void AddItemsByType(ItemTypes typeMask, int amount = 1000, bool preventAutoEquip = true /* never auto equip for bulk addition, else we get an exception in Equiper code*/);

		#endregion

		#region Teleporation

		/// <summary>
		/// Two overloads: move to a transform or to a world position.
		/// </summary>
		void Goto(Transform target);
		void Goto(Vector3 position);

		#endregion
	}
}
