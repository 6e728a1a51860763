/*
 * Holds the values one pub dialog entry shows: name, class, attack, defense, health, price, a
 * sefirah-only flag, button text and whether it can be bought. The constructor sets every value
 * once. The getters only read them, and ReleaseSelf clears the strings before handing off to the
 * base cleanup.
 */
using UnityEngine;

public class PubDescParamData : DescriptionParamData
{
    // Params
    private string _name;
    private string _levelClass;
    private int _atkPower;
    private int _defPower;
    private int _healthPoint;
    private bool _sefirahOnly;
    private int _price;

    // Button text
    private string _buttonText;

    // Activation flag
    private bool _ableToPurchase;

    // Constructor
    public PubDescParamData(string name, string levelClass, int atkPower, int defPower, int healthPoint,
                            int price, bool sefirahOnly, string buttonText, bool ableToPurchase)
    {
        // Each field is assigned only here, so an instance cannot change after construction.
        _name               = name;
        _levelClass         = levelClass;
        _atkPower           = atkPower;
        _defPower           = defPower;
        _healthPoint        = healthPoint;

        // In the signature, price comes before sefirahOnly, which differs from the field order, so
        // positional arguments must follow the signature.
        _price              = price;
        _sefirahOnly        = sefirahOnly;
        _buttonText         = buttonText;
        _ableToPurchase     = ableToPurchase;
    }

    // Release self
    public void ReleaseSelf()
    {
        // Only the strings are nulled, so the number and flag getters still return their values
        // after release.
        _name               = null;
        _levelClass         = null;
        _buttonText         = null;

        base.ReleaseSelf();
    }

    // Properties
    public string name
    {
        get
        {
            return _name;
        }
    }

    public string levelClass
    {
        get
        {
            return _levelClass;
        }
    }

    public int atkPower
    {
        get
        {
            return _atkPower;
        }
    }

    public int defPower
    {
        get
        {
            return _defPower;
        }
    }

    public int healthPoint
    {
        get
        {
            return _healthPoint;
        }
    }

    public bool sefirahOnly
    {
        get
        {
            return _sefirahOnly;
        }
    }

    public int price
    {
        get
        {
            return _price;
        }
    }

    public string buttonText
    {
        get
        {
            return _buttonText;
        }
    }

    /// <summary>
    /// This returns the constructor's flag as given, with no check against price here.
    /// </summary>
    public bool ableToPurchase
    {
        get
        {
            return _ableToPurchase;
        }
    }
}
