using System;
using UnityEngine;

/// <summary>
/// JsonUtility does not take an array at the top level, so the save arrays are written inside a
/// wrapper object: ToJson(new int[] { 5, 1200 }) gives {"Items":[5,1200]}, and FromJson reads the
/// same text back into the array.
/// </summary>
public static class JsonHelper
{
    public static T[] FromJson<T>(string tJson)
    {
        Wrapper<T> tWrapper = JsonUtility.FromJson<Wrapper<T>>(tJson);
        return tWrapper.Items;
    }

    public static string ToJson<T>(T[] tArray)
    {
        Wrapper<T> tWrapper = new Wrapper<T>();
        tWrapper.Items = tArray;
        return JsonUtility.ToJson(tWrapper);
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
