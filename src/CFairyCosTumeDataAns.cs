using UnityEngine;

/// <summary>
/// Root of the fairy costume JSON table.
/// </summary>
[System.Serializable]
public class CFairyCosTumeDataAns
{
    public CFairyCosTumeData[] costume;
}

[System.Serializable]
public class CFairyCosTumeData
{
    public Data[] costumeData;

    [System.Serializable]
    public class Data
    {
        public string[] title;
        public int Limit;
        public int Value;
    }
}
