/*
 * Each frame, picks the nearest Interactable under the aim with a sphere cast, shows the matching
 * crosshair and cursor, and drives the target's focus, click and hold events from the left mouse
 * button. SettingsManager's camera mode decides how aiming works: in static mode the cursor is
 * free and the cast follows it; otherwise the cursor is locked, PlayerLook turns the camera and
 * the cast runs along the camera's forward. Clicks are ignored for a short cooldown after the last
 * counted click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PCInteractor : MonoBehaviour
{
    private static PCInteractor _instance;
    /// <summary>
    /// Finds the component with FindObjectOfType when nothing is cached or the cached one was
    /// destroyed; returns null if none is in the scene.
    /// </summary>
    public static PCInteractor Instance
    {
        get
        {
            if (_instance == null)
            {
                return _instance = FindObjectOfType<PCInteractor>();
            }
            return _instance;
        }
    }

    [Header("References")]
    [SerializeField] private Camera _mainCamera;
    [SerializeField] private Transform _cameraAnchor; // The object which "looks at" the target interactable & hit info
    [SerializeField] private Image _crosshair;
    [SerializeField] private PC.Camera.PlayerLook _playerLook;

    [Header("Checking Info")]
    [Tooltip("How big the raycast should be, aka the margin of error")]
    [SerializeField] private float _checkRadius = 0.01f;
    [Tooltip("The length at which we should check for an interaction")]
    [SerializeField] private float _checkLength = 10f;
    [Tooltip("The cooldown between clicks")]
    [SerializeField] private float _clickCooldown = 0.2f;
    /// <summary>
    /// Reused buffer for SphereCastNonAlloc: at most ten hits per cast are reported.
    /// </summary>
    private RaycastHit[] _hits = new RaycastHit[10];

    [Header("Settings")]
    [SerializeField] private Sprite _interactableSprite;
    [SerializeField] private Sprite _uninteractableSprite;
    [SerializeField] private Texture2D interactableTexture;
    [SerializeField] private Texture2D uninteractableTexture;

    private bool _cameraMovementDisabled = false;
    private ECameraMode _lastCameraMode;

    private float _lastClickTime;
    private bool IsInCooldown => Time.time - _lastClickTime <= _clickCooldown;
    private Interactable _currentTarget;
    private Interactable _previousTarget;

    private void Start()
    {
        // Starting the cooldown here ignores clicks during the first _clickCooldown seconds.
        _lastClickTime = Time.time;
        _currentTarget = null;
        _previousTarget = null;

        RefreshCameraMode(SettingsManager.CameraMode);
    }

    private void HandleCameraModeChanged()
    {
        // Refreshes only when the setting differs from the mode seen on the last frame.
        if (_lastCameraMode == SettingsManager.CameraMode) return; _lastCameraMode = SettingsManager.CameraMode;
        RefreshCameraMode(SettingsManager.CameraMode);
    }

    private void RefreshCameraMode(ECameraMode cameraMode)
    {
        _cameraMovementDisabled = cameraMode == ECameraMode.StaticCamera;

        if (_cameraMovementDisabled && _playerLook)
        {
            _cameraAnchor.forward = _playerLook.transform.forward;
        }

        _crosshair.gameObject.SetActive(!_cameraMovementDisabled);

        if (_playerLook)
        {
            _playerLook.enabled = !_cameraMovementDisabled;
        }

        Cursor.visible = _cameraMovementDisabled;
        Cursor.lockState = _cameraMovementDisabled ? CursorLockMode.None : CursorLockMode.Locked;
    }

    private void Update()
    {
        HandleCameraModeChanged();

        // Kept before GetTarget overwrites _currentTarget; the focus comparison below needs the
        // old value.
        _previousTarget = _currentTarget;
        _currentTarget = GetTarget();

        if (!Application.isEditor)
        {
            Cursor.SetCursor(_currentTarget != null && _currentTarget.HasAnyEventAssigned() ? interactableTexture : uninteractableTexture, Vector2.zero, CursorMode.Auto);
        }

        _crosshair.sprite = _currentTarget != null && _currentTarget.HasAnyEventAssigned() ? _interactableSprite : _uninteractableSprite;

        // enter / exit focus
        if (_currentTarget != _previousTarget)
        {
            // When the aim moves straight from one Interactable to another, the new one enters
            // focus before the old one exits, in the same frame.
            if (_currentTarget) _currentTarget.EnterFocus();
            if (_previousTarget) _previousTarget.ExitFocus();
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (!IsInCooldown)
            {
                if (_currentTarget)
                {
                    _currentTarget.Interact();
                    _currentTarget.StartHold();
                }
                // Counted even when nothing is targeted, so an empty click also starts the
                // cooldown; e.g. with 0.2, a click at 5.0 blocks clicks until just after 5.2.
                _lastClickTime = Time.time;
            }
        }

        if (Input.GetMouseButtonUp(0) && _currentTarget)
        {
            // The hold ends only on the current target; an earlier target's hold was already ended
            // by its ExitFocus.
            _currentTarget.EndHold();
        }
    }

    private Interactable GetTarget()
    {
        // Static mode casts through the mouse position; otherwise the cast starts at the camera
        // and follows its forward, the screen centre, and this ray goes unused.
        Ray ray = _mainCamera.ScreenPointToRay(Input.mousePosition);
        int hitCount = _cameraMovementDisabled
            ? Physics.SphereCastNonAlloc(ray, _checkRadius, _hits, _checkLength)
            : Physics.SphereCastNonAlloc(_mainCamera.transform.position, _checkRadius, _mainCamera.transform.forward, _hits, _checkLength);

        Interactable target = null;
        float minDistance = float.MaxValue;

        for (int i = 0; i < hitCount; i++)
        {
            var hit = _hits[i];

            Interactable interactable = hit.collider.GetComponent<Interactable>();

            if (interactable == null) continue;
            // Keeps the nearest hit whose collider's own GameObject has an Interactable, since the
            // results are not sorted by distance; colliders without one are skipped and don't
            // block farther ones.
            if (hit.distance >= minDistance) continue; // not closer
            
            minDistance = hit.distance;
            target = interactable;
        }

        return target;
    }

    /// <summary>
    /// Returns a screen position in static mode, but a world point when the camera can move, and
    /// Vector3.zero when the ray hits nothing.
    /// </summary>
    public Vector3 GetLookingPosition()
    {
        if (_cameraMovementDisabled)
        {
            return Input.mousePosition;
        }
        else
        {
            Physics.Raycast(_mainCamera.transform.position, _mainCamera.transform.forward, out var hitinfo, _checkLength);
            return hitinfo.point;
        }
    }
}
