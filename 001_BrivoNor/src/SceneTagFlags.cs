/*
 * Bit flags for tagging scenes; None is zero and Game is the first bit.
 */
using System;

[Flags]
public enum SceneTagFlags
{
    None = 0,
    Game = 1,
}
