/*
 * Friends UI event codes, numbered consecutively, with a trailing count marker.
 */
namespace Playground
{
    public enum FriendsDisplayEventType
    {
        /// <summary>
        /// Starting at 32, the events take values 32 through 56 (kOnAddMoreFriends).
        /// </summary>
        kOnFriendsMenu = 32,
        kOnFriendsSearch,
        kOnFriendRequestsReceived,
        kOnFriendRequestsSent,
        kOnFriendCard,
        kOnFriendProfile,
        kOnFriendsClosed,
        kOnAcceptFriendRequests,
        kOnDeclineFriendRequests,
        kOnInviteFriendRequests,
        kOnCanceledFriendRequests,
        kOnFriendAccepted,
        kOnFriendDeclined,
        kOnFriendCanceled,
        kOnFriendInvited,
        kOnFriendActionFailed,
        kOnFriendsError,
        kOnShow,
        kOnHide,
        kOnRefresh,
        kOnAllFriends,
        kOnSuggestionsFriends,
        kOnImportFirstPartyFriends,
        kOnGetFriends,
        kOnAddMoreFriends,
        /// <summary>
        /// This value is 57, one past the last event, not the 25 events. Adding an event before it
        /// raises this value.
        /// </summary>
        kFriendsDisplayEventCount
    }
}
