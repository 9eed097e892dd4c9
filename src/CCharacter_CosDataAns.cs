using UnityEngine;

/// <summary>
/// Root of the character costume JSON table.
/// </summary>
[System.Serializable]
public class CCharacter_CosDataAns
{
    public CCharCosTumeData[] costume;
}

[System.Serializable]
public class CCharCosTumeData
{
    public Data[] costumeData;

    [System.Serializable]
    public class Data
    {
        public string[] title;
        public int level;
        public int Value;
        public int Drop;
    }
}
