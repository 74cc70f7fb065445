/*
 * Gives the player item 60 through the debug console when a viewer triggers the effect. It returns
 * Retry while Base is not ready or while an item 60 stack already sits at its MaxAmount. Otherwise
 * it queues the additem command together with a HUD message naming the viewer.
 */
using ML_CrowdControl.Effects;
using ML_CrowdControl.Effects.Data;
using System.Collections.Generic;
using System;
using TheForest.Items.Inventory;
using WarpWorld.CrowdControl;

namespace TestEffectPack
{
    [MLCC_EffectData(ID = "giveteeth", Name = "Give Teeth", Price = 50, Morality = Morality.GOOD, Description = "Give the player some teeth", Categories = new[] {"Items"})]
    class GiveTeeth : MLCC_Effect
    {
        public override EffectResult OnTriggerEffect(CCEffectInstance effectInstance)
        {
            if (!Base.isReady()) return EffectResult.Retry;

            try
            {
                List<InventoryItem> inventory = Base.playerInventory._possessedItems;
                for (int i = 0; i < inventory.Count; i++)
                {
                    // Only a full stack blocks the gift. With a MaxAmount of 10, an _amount of 10
                    // retries, while 9 or no entry at all lets the effect through.
                    if (inventory[i]._itemId == 60 && inventory[i]._amount == inventory[i].MaxAmount)
                    {
                        return EffectResult.Retry;
                    }
                }

                CrowdControl.ActionQueue.Enqueue(() =>
                {
                    Base.debugConsole.HandleConsoleInput("additem 60");
                    Base.hudGui.ShowTodoListMessage(effectInstance.user.name + " gave you some teeth!");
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
