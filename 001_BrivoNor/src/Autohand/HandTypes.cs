/*
 * Settings enums for hand side, grab direction, hand movement and distance grab style;
 * HandGrabType and GrabType share member names but not numeric values.
 */
namespace Autohand
{
    public enum HandType
    {
        both = 0,
        right = 1,
        left = 2,
        none = 3,
    }

    public enum HandGrabType
    {
        Default = 0,
        HandToGrabbable = 1,
        GrabbableToHand = 2,
    }

    public enum HandMovementType
    {
        Legacy = 0,
        Forces = 1,
    }

    public enum GrabType
    {
        HandToGrabbable = 0,
        GrabbableToHand = 1,
        InstantGrab = 2,
    }

    public enum DistanceGrabType
    {
        Velocity = 0,
        Linear = 1,
    }
}
