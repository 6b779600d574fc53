#if UNITY_ANDROID || (UNITY_IPHONE && !NO_IOS) || UNITY_EDITOR

public enum VungleAdOrientation
{
    AutoRotate,  // 横/坚屏切换.
    MatchVideo   // 根据视频分辨率自动旋转.
};

public enum VungleGender
{
    None = -1,  // 未知
    Male,       // 男性
    Female      // 女性
}

#endif // UNITY_ANDROID || (UNITY_IPHONE && !NO_IOS)
