/*
 * Two-valued enum choosing whether a magnet attracts or repels.
 */
namespace Autohand
{
    public enum MagnetEffect
    {
        Attractive = 0,
        Repulsive = 1,
    }
}
