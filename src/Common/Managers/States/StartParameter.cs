namespace Common.Managers.States
{
    /// <summary>
    /// What a state is started with; each state reads its own subclass.
    /// </summary>
    public class StartParameter
    {
    }
}
