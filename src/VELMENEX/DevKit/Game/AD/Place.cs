namespace VELMENEX.DevKit.Game.AD
{
    /// <summary>
    /// 广告展示位置
    /// </summary>
    public enum Place
    {
        /// <summary>
        /// 左
        /// </summary>
        LEFT = 3,
        /// <summary>
        /// 右
        /// </summary>
        RIGHT = 5,
        /// <summary>
        /// 中
        /// </summary>
        CENTER = 17,

        /// <summary>
        /// 顶
        /// </summary>
        TOP = 48,

        /// <summary>
        /// 底
        /// </summary>
        BOTTOM = 80
    }
}
