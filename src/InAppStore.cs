using UnityEngine;
using System.Resources;

[RequireComponent(typeof(StoreHandler))]
public class InAppStore : MonoBehaviour
{

    public Product[] products;
    int selectedProductIndex;
    [SerializeField]
    GameObject panel;

    //call this public function to conclude purchase and give the product to player
    public void purchasedSuccessful(Purchase purchase)
    {
        //here you are guaranteed that the player bought the product successfuly.
        //we use product index to know which product has been bought, but you can change this code to systems that work
        //for example : get product id from purchase object or from UnityIAPProduct property in Product class.
        //then check if purchase.productId is equal to any products IAPProductId
        //if player bought correct product, give it to the user. (eq. remove_ads : RemoveAds();)
        switch (selectedProductIndex)
        {
            case 0:
                SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 350);
                break;
            case 1:
                SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 3500);
                break;
            case 2:
                SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 8000);
                break;
            case 3:
                SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 1);
                break;
            case 4:
                SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 5);
                break;
            case 5:
                SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 25);
                break;
            default:
                throw new UnassignedReferenceException("you forgot to give user the product after purchase. product: " + purchase.productId);
        }
        openpanelmsg();
    }
    public void BuyBazaarD1()
    {
        purchaseProduct(0);
    }
    public void BuyBazaarD2()
    {
        purchaseProduct(1);
    }
    public void BuyBazaarD3()
    {
        purchaseProduct(2);
    }
    public void BuyBazaarB1()
    {
        purchaseProduct(3);
    }
    public void BuyBazaarB2()
    {
        purchaseProduct(4);
    }
    public void BuyBazaarB3()
    {
        purchaseProduct(5);
    }

    public void closepanelmsg()
    {
        panel.gameObject.SetActive(false);
    }
    public void openpanelmsg()
    {
        panel.gameObject.SetActive(true);
    }
    //if player cancels the transaction, failed or some other reason, we track it here.
    public void purchasedFailed(int errorCode, string info)
    {
        switch (errorCode)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
        }
    }
    //check if user has purchased this product before, we dont have this function in unity IAP so we use cafebazaar IAP
    public void userHasThisProduct(Purchase purchase)
    {
        switch (selectedProductIndex)
        {
            case 0:
                break;
            case 1:
                break;
            default:
                throw new UnassignedReferenceException("you forgot to give user the product after purchase. product: " + purchase.productId);
        }
    }

    //ignore this
    public void failToGetUserInventory(int errorCode, string info)
    {
        switch (errorCode)
        {
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
        }
    }

    public void purchaseProduct(int productIndex)
    {
        selectedProductIndex = productIndex;
        var item = products[productIndex];
        // Consumable products are allowed to be purchased multiple times. Non-Consumables only once
        if (item.type == Product.ProductType.Consumable)
            GetComponent<StoreHandler>().BuyAndConsume(item.productId);
        else if (item.type == Product.ProductType.NonConsumable)
            GetComponent<StoreHandler>().BuyProduct(item.productId);
    }
    public void checkIfUserHasProduct(int productIndex)
    {
        selectedProductIndex = productIndex;
        GetComponent<StoreHandler>().CheckInventory(products[productIndex].productId);
    }
}
