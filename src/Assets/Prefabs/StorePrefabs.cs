/*
 * Fills a StoreScreenHandler's prefab fields with objects built through PrefabBuilder and
 * PrefabAsset; those fields change only when Wire is called. The two 2x6 buttons get an extra
 * empty sub label and the 4x6 button does not. The buy window is a root from PrefabAsset.Create
 * holding five empty item labels.
 */
using UnityEngine;

// The buttons and the buy window the upgrade store's screen shows.
public static class StorePrefabs
{
    public static void Wire(StoreScreenHandler handler)
    {
        handler.UIStore2x6GreenButtonPrefab = StoreButton("Store 2x6 Green Button", true);
        handler.UIStore2x6GoldButtonPrefab = StoreButton("Store 2x6 Gold Button", true);
        handler.UIStore4x6GreenButtonPrefab = StoreButton("Store 4x6 Green Button", false);
        handler.UIStoreBackButtonPrefab = PrefabBuilder.DelayedButton("Store Back Button", "BACK");
        handler.UIStoreLeftButtonPrefab = PrefabBuilder.DelayedButton("Store Left Button", "<");
        handler.UIStoreRightButtonPrefab = PrefabBuilder.DelayedButton("Store Right Button", ">");
        handler.UIStoreBuyWindowPrefab = BuyWindow();
    }

    static GameObject StoreButton(string name, bool withSubLabel)
    {
        // Nothing here sets a caption: the button text starts empty, and so does any sub label
        // added below.
        GameObject button = PrefabBuilder.DelayedButton(name, string.Empty);
        if (withSubLabel)
        {
            PrefabBuilder.Label(button, "Sub Label", string.Empty);
        }
        return button;
    }

    static GameObject BuyWindow()
    {
        GameObject root = PrefabAsset.Create("Store Buy Window");
        // Each label is created empty; only the names given here tell the five children of root
        // apart.
        PrefabBuilder.Label(root, "Item Name Label", string.Empty);
        PrefabBuilder.Label(root, "Item General Description Label", string.Empty);
        PrefabBuilder.Label(root, "Item Rank Description Label", string.Empty);
        PrefabBuilder.Label(root, "Item Cost Label", string.Empty);
        PrefabBuilder.Label(root, "Item Discount Label", string.Empty);
        return root;
    }
}
