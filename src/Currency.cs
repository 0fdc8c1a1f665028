/*
 * Holds an integer balance that is loaded from and written to a SaveFile under the key name plus
 * "_amount", and raises onAmountChanged whenever Spend or Give changes it.
 */
using System;
using UnityEngine;

public class Currency
{
    public event Action onAmountChanged;

    public int amount { get; protected set; }
    public string displayName { get; protected set; }

    public const string amountKey = "_amount";

    protected string _name;

    protected string _displayName;

    public Currency(SaveFile file, string name, int defaultAmount, string dN)
    {
        _name = name;

        // For example, a name of "gold" reads key "gold_amount", and defaultAmount is used if that
        // key is missing.
        amount = file.GetInt(_name + amountKey, defaultAmount);

        displayName = dN;
    }

    public void Save(SaveFile file)
    {
        file.SetInt(_name + amountKey, amount);
    }

    public bool Spend(int cost)
    {
        // A cost equal to the balance succeeds and leaves zero; a failed spend changes nothing and
        // raises no event.
        if (cost > amount)
        {
            return false;
        }

        amount -= cost;

        if (onAmountChanged != null)
        {
            onAmountChanged();
        }

        return true;
    }

    public void Give(int count)
    {
        amount += count;

        if (onAmountChanged != null)
        {
            onAmountChanged();
        }
    }

    public void CopyFrom(Currency c)
    {
        // Unlike Spend and Give, this method and Reload raise no onAmountChanged.
        amount = c.amount;
    }

    public void Reload(SaveFile file)
    {
        amount = file.GetInt(_name + amountKey, amount);
    }
}
