/*
 * Stores the sprite, display duration, position, scale and tint of one intro image as an asset,
 * which IntroManager.DisplayImage reads through these getters to build and animate an image.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IntroImageObject", menuName = "Intro/IntroImageObject", order = 1)]
public class IntroImageObject : ScriptableObject
{
    [SerializeField] Sprite _sprite;
    [SerializeField] float _duration;
    [SerializeField] Vector3 _position;
    [SerializeField] Vector3 _scale;
    [SerializeField] Color color = Color.white;

    public Sprite GetSprite() => _sprite;
    public float GetDuration() => _duration;
    public Vector3 GetPosition() => _position;
    public Vector3 GetScale() => _scale;
    public Color GetColor() => color;
}
