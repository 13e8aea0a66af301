// Stand-in for the Soomla in-app store's inventory: each item's balance is kept in PlayerPrefs
// under the item's id. No purchasing.
using UnityEngine;

namespace Soomla.Store
{
    public class VirtualCurrency
    {
        public readonly string ItemId;

        public VirtualCurrency(string itemId)
        {
            ItemId = itemId;
        }

        public int GetBalance() => StoreInventory.GetItemBalance(ItemId);
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt(itemId);

        public static void GiveItem(string itemId, int amount) => PlayerPrefs.SetInt(itemId, GetItemBalance(itemId) + amount);

        public static void TakeItem(string itemId, int amount) => GiveItem(itemId, -amount);
    }
}
