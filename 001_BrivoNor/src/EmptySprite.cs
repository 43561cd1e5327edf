/*
 * Loads and caches a sprite from Resources and tells whether a given sprite is that same one.
 */
using UnityEngine;

public static class EmptySprite
{
    private static Sprite instance;
    public static Sprite Get()
    {
        if (instance == null)
        {
            // Loading is attempted again on each call for as long as it returns null.
            instance = Resources.Load<Sprite>("procedural_ui_image_default_sprite");
        }
        return instance;
    }

    public static bool IsEmptySprite(Sprite s)
    {
        if (Get() == s)
            return true;
        return false;
    }
}
