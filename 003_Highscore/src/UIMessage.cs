public class UIMessage
{
    public UIMessageDefine messageID;

    /// <summary>
    /// Four generic int slots whose meaning depends on messageID.
    /// </summary>
    public int param1;
    public int param2;
    public int param3;
    public int param4;
}
