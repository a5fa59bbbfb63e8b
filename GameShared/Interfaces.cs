/*
 * Enums shared by the game; MessageType is sent over the network as its integer value, so member
 * order fixes what each value means.
 */
namespace GameShared
{
    public enum MessageResponse
    {
        RecipientNotFound,
        CantSendToSelf,
        BackendFailure,
        RecipientOffline,
        Succeeded
    }
    public enum MessageType
    {
        PM,
        World,
        System,
        Error,
        Success,
        Gameplay,
        Party,
        Clan,
        Global
    }
}
