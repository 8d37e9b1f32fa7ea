/// <summary>
/// 平台标识
/// </summary>
public enum ChannelType
{
    /// <summary>
    /// Test is 0 and the default; values count up to IApple at 11.
    /// </summary>
    Test,                      //测试渠道
    XiaoMi,                    //小米
    XianYuSanHu,               //闲鱼
    PPHelper,				   //PP助手
    BaiDu91,				   //91
    Itools,					   //Itools
    KuaiYong,				   //快用手机助手
    AiSi,					   //爱思手机助手
    TongBuTui,				   //同步推
    AiBei,					   //爱贝
    XYHelper,				   //循环助手
    IApple,				       //itools,PP助手,快用,91,爱思,同步推,爱贝,循环助手,itunes,正式这几个区分是目前官方说法
}
