/*
 * Serializable quest table. Each quest holds parallel arrays of titles, two value sets and
 * rewards.
 */
using UnityEngine;
using System;


[Serializable]
public class CQuestDataAns
{
    public CQuest[] quest;

    #region CQuest

    [Serializable]
    public class CQuest
    {
        public string[] title;
        public int[] value1;
        public int[] value2;
        public int[] reward;
    }


    #endregion

}
