/*
 * Serializable shop table whose entries hold per-language title, description and price arrays.
 */
using UnityEngine;
using System;

[Serializable]
public class CShopDataAns
{
    public CShopData[] shop;
}

[Serializable]
public class CShopData
{
    public string[] title;
    public string[] dec;
    public float[] Account;
    public int Value;

}
