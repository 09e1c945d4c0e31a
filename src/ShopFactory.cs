/*
 * Creates one UnityInAppShop on a GameObject that survives scene loads, and returns that same shop
 * on every later call.
 */
using UnityEngine;

public class ShopFactory : MonoBehaviour
{
    private static AbstractShop shopInstance;

    public static AbstractShop createInstance()
    {
        if (shopInstance == null)
        {
            GameObject newObj = new GameObject("_SHOP IMPLEMENTATION");
            DontDestroyOnLoad(newObj);

            shopInstance = newObj.AddComponent<UnityInAppShop>();

        }
        return shopInstance;
    }
}
