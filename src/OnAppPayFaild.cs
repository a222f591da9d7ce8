/// <summary>
/// 支付失败时各支付渠道代理(…PayAgent)发出的事件
/// </summary>
public delegate void OnAppPayFaild();
