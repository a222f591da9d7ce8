/// <summary>
/// 付费解锁的对象：指定场景或无尽模式。
/// </summary>
public enum UnlockType
{
	AssignScene,
	Endless
}
