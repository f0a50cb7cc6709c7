namespace States
{
    /// <summary>
    /// Base connector of the title screen; its variants add their own fields.
    /// </summary>
    public class TitleStateConnector : UIConnector
    {
    }
}
