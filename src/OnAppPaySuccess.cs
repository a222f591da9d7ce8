/// <summary>
/// 支付成功时各支付渠道代理(…PayAgent)发出的事件
/// </summary>
public delegate void OnAppPaySuccess();
