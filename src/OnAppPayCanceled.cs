/// <summary>
/// 支付取消时各支付渠道代理(…PayAgent)发出的事件
/// </summary>
public delegate void OnAppPayCanceled();
