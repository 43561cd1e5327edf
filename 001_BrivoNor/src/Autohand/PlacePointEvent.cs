/*
 * Callback for a place point and Grabbable, plus a name-or-tag selector.
 */
namespace Autohand
{
    public delegate void PlacePointEvent(PlacePoint point, Grabbable grabbable);

    public enum PlacePointNameType
    {
        name = 0,
        tag = 1,
    }
}
