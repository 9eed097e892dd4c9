/*
 * Serializable wrapper: languageAns holds title strings and Language entries, each with Data and
 * Name arrays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class languageAns
{
    public string[] title;
    public Language[] language;
}


[System.Serializable]
public class Language
{
    public string[] Data;
    public string[] Name;
}
