namespace MigemizeWindows
{
    /// <summary>
    /// テキスト定数群.
    /// </summary>
    internal class MyTexts
    {
        /// <summary>
        /// 多重起動のメッセージ.
        /// </summary>
        public static string DoubleLaunchMessage = "多重起動はできません。";
    }
}
