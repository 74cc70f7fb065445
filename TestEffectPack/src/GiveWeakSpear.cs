/*
 * Gives item 56 to the player through the debug console when a viewer triggers it. Retry is
 * returned while Base is not ready or while item 56 is already in _possessedItems. Otherwise a
 * queued action stashes the equipped weapon, adds the item and names the viewer on the HUD, and
 * Success is returned as soon as that action is queued.
 */
using MelonLoader;
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System.Collections.Generic;
using System;
using TheForest.Items.Inventory;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "giveweakspear", Name = "Give Weak Spear", Price = 50, Morality = Morality.GOOD, Description = "Give the player a weak spear", Categories = new[] { "Weapons", "Give Weapon" })]
    class GiveWeakSpear : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                // The list is read here at trigger time, not inside the queued action, so the
                // duplicate check sees the inventory as it stands when the request arrives.
                List<InventoryItem> inventory = Base.playerInventory._possessedItems;
                for (int i = 0; i < inventory.Count; i++)
                {
                    if (inventory[i]._itemId == 56)
                    {
                        return EffectResult.Retry;
                    }
                }

                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerInventory.StashEquipedWeapon(false);
                    Base.debugConsole.HandleConsoleInput("additem 56");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " gave you a weak spear");
                });
            }
            catch (Exception)
            {
                return EffectResult.Retry;
            }
            
            return EffectResult.Success;
        }
    }
}
