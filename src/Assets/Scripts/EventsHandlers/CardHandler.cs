/*
 * Declares a callback type that receives one GraphicCard3d and returns nothing.
 */
using Assets.Scripts.Mono.Common;

namespace Assets.Scripts.EventsHandlers
{
    public delegate void CardHandler(GraphicCard3d card);
}
