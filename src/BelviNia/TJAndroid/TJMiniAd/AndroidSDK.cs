using VELMENEX.DevKit;
using VELMENEX.DevKit.Game.AD;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;

/// <summary>
/// Ad callback outcomes. REWARD and NOREWARD tell whether the viewer's reward is paid out.
/// </summary>
public enum ADResult
{
    CLICK,//点击
    HIDE,//隐藏
    STARTSHOW,//开始展示
    ENDSHOW,//展示结束
    NOAD,//没有广告
    REWARD,//成功发放奖励
    NOREWARD,//失败不发放
    STARTAUDIO,//开始播放音频
    ENDAUDIO,//结束播放音频
    SHOW,//已广告展示
}

public enum Platform{
    SINA,     //新浪微博
    WEIXIN,   //微信   
	WEIXIN_CIRCLE,   //微信 circle
    QQ,       //qq
	QZONE, // qzone
}

public enum Gender
{
    UNKNOW,
    MALE, // 男性
    FEMALE, // 女性
}

#region Mini

namespace BelviNia.TJAndroid.TJMiniAd
{
    public enum SHOWSTYLE
    {
        icon,
        floating
    }

    public enum URLTYPE
    {
        app,
        h5,
        scheme
    }

    public enum ADTYPE
    {
        icon,
        insert,
    }
}
#endregion
