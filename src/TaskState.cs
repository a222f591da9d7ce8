/// <summary>
/// 任务和成就的状态。
/// </summary>
public enum TaskState
{
    Doing = 0,//进行中
    Finished = 1,//已完成
}
