/*
 * Enums naming controller inputs by role: two 2D axes, two analog axes and eleven buttons or
 * touches, each enum ending with a none value after them.
 */
namespace Autohand.Demo
{
    public enum Common2DAxis
    {
        primaryAxis = 0,
        secondaryAxis = 1,
        none = 2,
    }

    public enum CommonAxis
    {
        trigger = 0,
        grip = 1,
        none = 2,
    }

    public enum CommonButton
    {
        gripButton = 0,
        menuButton = 1,
        primaryButton = 2,
        secondaryButton = 3,
        triggerButton = 4,
        primary2DAxisClick = 5,
        primary2DAxisTouch = 6,
        secondary2DAxisClick = 7,
        secondary2DAxisTouch = 8,
        primaryTouch = 9,
        secondaryTouch = 10,
        none = 11,
    }
}
