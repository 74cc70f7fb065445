/*
 * Hands a viewer-bought slingshot to the player by running debug console commands. OnTriggerEffect
 * returns Retry while Base is not ready or item 281 is already in the inventory, so the gift is
 * never stacked. Otherwise it queues one action that stashes the equipped weapon, adds items 281,
 * 282 and 82 in that order, and shows the viewer's name on the HUD.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System.Collections.Generic;
using System;
using TheForest.Items.Inventory;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "giveslingshot", Name = "Give Slingshot", Price = 50, Morality = Morality.GOOD, Description = "Give the player a slingshot", Categories = new[] { "Weapons", "Give Weapon" })]
    class GiveSlingshot : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                List<InventoryItem> inventory = Base.playerInventory._possessedItems;
                for (int i = 0; i < inventory.Count; i++)
                {
                    if (inventory[i]._itemId == 281)
                    {
                        return EffectResult.Retry;
                    }
                }

                // The action runs only when CrowdControl.ActionQueue is drained, so the Success
                // below means queued, not done. Exceptions thrown inside the lambda are not caught
                // by this try.
                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.playerInventory.StashEquipedWeapon(false);
                    Base.debugConsole.HandleConsoleInput("additem 281");
                    Base.debugConsole.HandleConsoleInput("additem 282");
                    Base.debugConsole.HandleConsoleInput("additem 82");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " gave you a slingshot!");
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
