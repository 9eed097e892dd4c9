/// <summary>
/// Quest slots of mQuestSaveData set by name; the others are set by number in CQuestSystem.
/// </summary>
public enum QuestType
{
    // Reach a meditation level, checked by CQuestSystem.Q_Meditation.
    Meditation = 3,
}
