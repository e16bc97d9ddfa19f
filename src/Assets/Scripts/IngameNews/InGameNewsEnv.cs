/*
 * Declares enums selecting the news environment and the direction and animation style of a
 * scrolling news display.
 */
namespace Assets.Scripts.IngameNews
{
    public enum InGameNewsEnv
    {
        INGAMENEWSENV_DEV,
        INGAMENEWSENV_PROD
    }
    public enum NewsScrollAnimationType
    {
        NEWSSCROLL_ANIMATE_CIRCULAR,
        NEWSSCROLL_ANIMATE_ZIGZAG
    }
    public enum NewsScrollDirection
    {
        NEWSSCROLL_HORIZONTAL,
        NEWSSCROLL_VERTICAL
    }
}
