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

    /// <summary>
    /// A value that does not fit the int slots, e.g. the boss's hp for SHOW_BOSS_HPUI.
    /// </summary>
    public object data;

    /// <summary>
    /// The sender's continuation, run by the receiver when it is done with the message.
    /// </summary>
    public System.Action messageProcess;

    /// <summary>
    /// The UI element that raised the message, e.g. the shop cell that was tapped.
    /// </summary>
    public object ui;
}
