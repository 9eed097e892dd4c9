/*
 * Serializable meditation skill definitions: MeditationSkillAns wraps the skill array, and each
 * MeditationSkill holds title strings, an open value and nested SkillData entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MeditationSkillAns
{    
    public MeditationSkill[] skill;    
}

[System.Serializable]
public class MeditationSkill
{
    public string[] title;
    public int open;
    public SkillData[] skillData;
    
    [System.Serializable]
    public class SkillData
    {
        public int Level;
        public string[] Dec;
        public int Account;
        public int CoolTime;
        public int Value0;    
        /// <summary>
        /// Value1 is the only float field in SkillData.
        /// </summary>
        public float Value1;
        public int Time;
    }
}
