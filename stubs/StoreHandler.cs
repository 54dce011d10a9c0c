// Stand-in for the Cafe Bazaar billing plugin's StoreHandler: there is no market app here, so nothing is ever paid
// and every request is answered through the InAppStore on the same object as failed.
using System;
using UnityEngine;

public class StoreHandler : MonoBehaviour
{
    // The market's answer to a purchase: none (not paid). Only a test may put a paying market in its place.
    public static Func<string, Purchase> Market = productId => null;

    public void BuyAndConsume(string productId) => Buy(productId);

    public void BuyProduct(string productId) => Buy(productId);

    void Buy(string productId)
    {
        Purchase purchase = Market(productId);
        if (purchase != null)
        {
            GetComponent<InAppStore>().purchasedSuccessful(purchase);
            return;
        }
        Debug.Log("Bazaar: " + productId + " not paid");
        GetComponent<InAppStore>().purchasedFailed(1, "not paid");
    }

    public void CheckInventory(string productId)
    {
        Debug.Log("Bazaar: no inventory for " + productId);
        GetComponent<InAppStore>().failToGetUserInventory(3, "no inventory");
    }
}
