/*
 * A GraphicSlot that only adds reporting its type as SlotType.Stance.
 */
using UnityEngine;

namespace Assets.Scripts.Mono.Session
{
    public class StanceGraphicSlot : GraphicSlot
    {
        public StanceGraphicSlot()
        {
        }

        public override SlotType Type { get { return SlotType.Stance; } }
    }
}
