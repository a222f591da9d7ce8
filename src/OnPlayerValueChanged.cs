/// <summary>
/// 玩家数值（经验、等级、金币、钻石）变化时通知客户端，参数为新值。
/// </summary>
public delegate void OnPlayerValueChanged(int value);
