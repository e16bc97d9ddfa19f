// Stand-in for the attribution SDK (MATSDK): it records the events the game tracks.
using System.Collections.Generic;

namespace MATSDK
{
    public class MATEvent
    {
        public string name;
        public double revenue;
        public string currencyCode;
        public string contentType;
        public string contentId;
        public int transactionState;
        public string receipt;

        public MATEvent(string name)
        {
            this.name = name;
        }
    }

    public class MATWrapper
    {
        private static readonly MATWrapper _instance = new MATWrapper();

        public readonly List<MATEvent> TrackedEvents = new List<MATEvent>();

        public static MATWrapper GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Only kept in TrackedEvents; the real SDK reports it to its measurement service.
        /// </summary>
        public void TrackPurchaseEvent(MATEvent matEvent)
        {
            TrackedEvents.Add(matEvent);
        }
    }
}
