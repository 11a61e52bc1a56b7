using System;

namespace Highscore.Screenshot
{
    /// <summary>
    /// One target resolution of the screenshot tool's list.
    /// </summary>
    [Serializable]
    public class Screenshotinfo
    {
    }
}
