using System;
using System.Text.Json;
using Assets.Scripts.NetworkClasses;
using NodeMessaging.Remote;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Asks the game server for the metadata of this build's version and region, and reports the
    /// answer as a status.
    /// </summary>
    public class NetworkInitializer : MonoBehaviour
    {
        public MetadataRequestStatus Status { get; private set; }

        public event EventHandler StatusUpdated;

        void Start()
        {
            NodeConnection.Send("metadata", new { version = BuildInfo.VERSION, region = BuildInfo.REGION }, MetadataReceivedHandler);
        }

        private void MetadataReceivedHandler(NodeAnswer answer)
        {
            Status = ToStatus(answer);
            if (StatusUpdated != null)
            {
                StatusUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The server's codes for region, version, build environment, farm and bad metadata have
        /// statuses of their own; any other failure, an unreachable server included, is a
        /// connection error.
        /// </summary>
        private static MetadataRequestStatus ToStatus(NodeAnswer answer)
        {
            switch ((NOSEC)answer.errorCode)
            {
                case 0:
                    bool hasData = answer.data.ValueKind != JsonValueKind.Null && answer.data.ValueKind != JsonValueKind.Undefined;
                    return hasData ? MetadataRequestStatus.SUCCESS : MetadataRequestStatus.NO_DATA;
                case NOSEC.INVALID_REGION:
                    return MetadataRequestStatus.INVALID_REGION;
                case NOSEC.UNKNOWN_VERSION:
                    return MetadataRequestStatus.UNKNOWN_VERSION;
                case NOSEC.UNSUITABLE_BUILD_ENV:
                    return MetadataRequestStatus.UNSUITABLE_BUILD_ENV;
                case NOSEC.FARM_NOT_FOUND:
                    return MetadataRequestStatus.FARM_NOT_FOUND;
                case NOSEC.BAD_METADATA:
                    return MetadataRequestStatus.BAD_DATA;
                default:
                    return MetadataRequestStatus.CONNECTION_ERROR;
            }
        }
    }
}
