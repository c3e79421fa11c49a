namespace XLua.TemplateEngine
{
    #region language interface

    /// <summary>
    /// Token type
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// Code is 0, so a default TokenType is Code.
        /// </summary>
        Code,//代码片段
        Eval,//当作field或者带参数的method或者单参数的method（会根据代码里的类型找，如果没找到，则下一种）
        Text//一段文本
    }

    #endregion
}
