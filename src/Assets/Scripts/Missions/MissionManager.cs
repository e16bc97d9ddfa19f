namespace Assets.Scripts.Missions
{
    /// <summary>
    /// Mission progress of one side of a match. The match that would report progress is absent, so
    /// it holds nothing yet.
    /// </summary>
    public class MissionManager
    {
    }
}
