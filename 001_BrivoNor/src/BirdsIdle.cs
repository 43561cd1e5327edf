using UnityEngine;

/// <summary>
/// A bird that flies from where it spawned down to a ground point of its zone, idles there, then
/// flies away and destroys itself. The multipliers weigh its two motions: the idle bobbing and the
/// flight; the bird swaps them when it lands and when it takes off.
/// </summary>
public class BirdsIdle : MonoBehaviour
{
    public EntityZone birdZone;
    public float idleAnimationMultiplier = 1f;
    public float flyAwayAnimationMultiplier = 1f;

    [SerializeField] private float flySpeed = 4f;
    [SerializeField] private float idleDuration = 15f;
    [SerializeField] private float flyAwayDistance = 40f;
    [SerializeField] private float bobHeight = 0.05f;

    private enum State { FlyingIn, Idling, FlyingAway }

    private State _state;
    private Vector3 _landingPoint;
    private Vector3 _flyAwayDirection;
    private float _idleTime;
    private float _flownAway;

    private void Start()
    {
        // Vector3.zero is the zone's "no free point" result; the bird then idles where it is.
        _landingPoint = birdZone != null ? birdZone.GetGroundPointInZone(1f) : Vector3.zero;
        if (_landingPoint == Vector3.zero)
            _landingPoint = transform.position;
        _state = State.FlyingIn;
    }

    private void Update()
    {
        switch (_state)
        {
            case State.FlyingIn:
                if (FlyTowards(_landingPoint))
                {
                    _state = State.Idling;
                    idleAnimationMultiplier = 1f;
                    flyAwayAnimationMultiplier = 0f;
                }
                break;

            case State.Idling:
                _idleTime += Time.deltaTime;
                transform.position = _landingPoint + Vector3.up * (Mathf.Abs(Mathf.Sin(_idleTime * Mathf.PI * 2f)) * bobHeight * idleAnimationMultiplier);
                if (_idleTime >= idleDuration)
                {
                    _state = State.FlyingAway;
                    idleAnimationMultiplier = 0f;
                    flyAwayAnimationMultiplier = 1f;
                    float angle = Random.Range(0f, Mathf.PI * 2f);
                    _flyAwayDirection = new Vector3(Mathf.Cos(angle), 0.5f, Mathf.Sin(angle)).normalized;
                    transform.rotation = Quaternion.LookRotation(new Vector3(_flyAwayDirection.x, 0f, _flyAwayDirection.z));
                }
                break;

            case State.FlyingAway:
                float step = flySpeed * flyAwayAnimationMultiplier * Time.deltaTime;
                transform.position += _flyAwayDirection * step;
                _flownAway += step;
                if (_flownAway >= flyAwayDistance)
                    Destroy(gameObject);
                break;
        }
    }

    /// <summary>Moves one frame's flight towards the target, facing it; true once there.</summary>
    private bool FlyTowards(Vector3 target)
    {
        Vector3 offset = target - transform.position;
        float step = flySpeed * flyAwayAnimationMultiplier * Time.deltaTime;
        if (offset.magnitude <= step)
        {
            transform.position = target;
            return true;
        }

        Vector3 heading = new Vector3(offset.x, 0f, offset.z);
        if (heading.sqrMagnitude > 0f)
            transform.rotation = Quaternion.LookRotation(heading);
        transform.position += offset.normalized * step;
        return false;
    }
}
