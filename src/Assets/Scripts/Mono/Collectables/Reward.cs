namespace Assets.Scripts.Mono.Collectables
{
    /// <summary>
    /// A reward as the reward screens show it.
    /// </summary>
    public class Reward
    {
        public string RewardTitle { get; set; }
        public string RewardDescription { get; set; }
    }
}
