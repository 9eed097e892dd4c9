/*
 * Serializable skill definitions: CYogaSkillDataAns wraps an array of CYogaSkillData, each holding
 * title strings, an openLevel and nested SkillData entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CYogaSkillDataAns
{    
    public CYogaSkillData[] yogaSkill;    
}

[System.Serializable]
public class CYogaSkillData
{
    public string[] title;
    public SkillData[] skillData;
    public int openLevel;
    
    [System.Serializable]
    public class SkillData
    {
        public string[] Dec;
        public int Account;
        public int Value0;    
    }
}
