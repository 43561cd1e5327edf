using UnityEngine;

/// <summary>
/// Flies the path the spawner found, facing where it goes, and destroys itself at the end so the
/// spawner's child count falls back.
/// </summary>
public class Butterfly : MonoBehaviour
{
    [Tooltip("Share of the whole path flown per second.")]
    public float speed = 0.03f;

    private Vector3[] _path;
    private float _progress;

    public void InitializePath(PathResult result)
    {
        _path = result.path;
        _progress = 0f;
        transform.position = _path[0];
    }

    private void Update()
    {
        if (_path == null)
            return;

        _progress = Mathf.Min(1f, _progress + speed * Time.deltaTime);
        float exactIndex = _progress * (_path.Length - 1);
        int index = Mathf.Min((int)exactIndex, _path.Length - 2);
        Vector3 position = index < 0 ? _path[0] : Vector3.Lerp(_path[index], _path[index + 1], exactIndex - index);

        Vector3 direction = position - transform.position;
        if (direction.sqrMagnitude > 0f)
            transform.rotation = Quaternion.LookRotation(direction);
        transform.position = position;

        if (_progress >= 1f)
        {
            _path = null;
            Destroy(gameObject);
        }
    }
}
