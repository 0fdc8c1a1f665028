/*
 * Prices an item in one Currency; Purchase deducts refillCost through Currency.Spend and reports
 * whether the balance covered it.
 */
using UnityEngine;

public class CurrencyItem
{
    public Currency refillCurrency { get; protected set; }
    public int refillCost { get; protected set; }
    public string displayName { get; protected set; }

    public bool canPurchase         // Check if you can afford to purchase. Should call this before running Purchase()
    {
        get
        {
            return refillCost <= refillCurrency.amount;
        }
    }

    public CurrencyItem(Currency c, int refill, string dN)
    {
        refillCurrency = c;
        refillCost = refill;
        displayName = dN;
    }

    public virtual bool Purchase()
    {
        // Spend checks the balance again itself, so calling Purchase without checking canPurchase
        // first just returns false.
        if (refillCurrency.Spend(refillCost) == false)
        {
            return false;
        }

        return true;
    }
}
