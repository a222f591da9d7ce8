namespace VelteLix
{
    /// <summary>
    /// Kind of a task notice: a task (gold reward) or an achievement (diamond reward).
    /// </summary>
    public enum TaskType
    {
        Task,
        Achievement
    }
}
