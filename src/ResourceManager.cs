/*
 * A static wallet over SaveData. Each change writes the new total and then raises
 * OnMoneyAmountChanged. TryPurchase deducts only when the balance covers the price; otherwise it
 * passes balance and price to OnInsufficientFunds and returns false. DeductMoney and AddMoney
 * apply any amount as given.
 */
using System;
using UnityEngine;

public class ResourceManager
{
    public static int StartMoneyAmount = 500;

    public static int CustomizationItemCost = 200;
    public static int VideoRewardAmount = 100;
    
    public static event Action OnMoneyAmountChanged;
    /// <summary>
    /// Receives the current balance first, then the price.
    /// </summary>
    public static Action<int, int> OnInsufficientFunds;

    public static void AddMoney(int amount)
    {
        int previousAmount = SaveData.GetMoneyAmount();
        SaveData.SaveMoneyAmount(previousAmount + amount);
        MoneyAmountChanged();
    }
    public static void SetMoneyAmount(int amount)
    {
        SaveData.SaveMoneyAmount(amount);
        MoneyAmountChanged();
    }
    public static bool TryPurchase(int price)
    {
        // An equal balance is enough: 200 buys a 200 item and leaves 0.
        if(GetCurrentMoneyAmount() >= price)
        {
            DeductMoney(price);
            return true;
        }
        if (OnInsufficientFunds != null) OnInsufficientFunds(GetCurrentMoneyAmount(), price);
        return false;
    }
    public static bool HasMoreMoneyThan(int price)
    {
        return GetCurrentMoneyAmount() >= price;
    }
    public static void DeductMoney(int amount)
    {
        int previousAmount = SaveData.GetMoneyAmount();
        SaveData.SaveMoneyAmount(previousAmount - amount);
        MoneyAmountChanged();
    }
    public static int GetCurrentMoneyAmount()
    {
        return SaveData.GetMoneyAmount();
    }
    private static void MoneyAmountChanged()
    {
        if (OnMoneyAmountChanged != null) OnMoneyAmountChanged();
    }
}
