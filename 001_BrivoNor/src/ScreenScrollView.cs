using UnityEngine;

/**
 * This script allows us to scroll within a view.
 * 
 * In order to work, several things are needed:
 *  1. a Mask on the parent of the scrolling object,
 *  2. a boxCollider on the parent of the scrolling object,
 *  3. an animator on the scrolling object, with the "Scrolling" trigger coupled to the "Start" transition,
 *  4. a script with the "IsInView" variable, with a non-null value when the mouse is in the parent.
 */
public class ScreenScrollView : MonoBehaviour
{
    /**
     * The thresholds defines the variables needed to properly clamp the scrolling speed.
     */
    [System.Serializable]
    private struct ThresholdStruct
    {
        public string name;
        [Tooltip("The minimum difference before scrolling starts")]
        public float minimumThreshold;
        [Tooltip("The threshold before which the speed is equal to 1/3")]
        public float firstSpeedThreshold;
        [Tooltip("The threshold before which the speed is equal to 2/3")]
        public float secondSpeedThreshold;
    }

    [Header("Speed")]
    [Tooltip("The maximum scrolling speed")]
    [SerializeField]
    private float scrollSpeed;
    [Tooltip("The scroll speed of the mouse")]
    [SerializeField]
    private float mouseScrollSpeed;

    [Tooltip("The different thresholds")]
    [SerializeField]
    private ThresholdStruct[] thresholds;

    [Tooltip("The upper threshold of the scrolled object")]
    [SerializeField]
    private float minimumY;
    [Tooltip("The lower threshold of the scrolled object")]
    [SerializeField]
    private float maximumY;

    [Tooltip("The object that should be moved when scrolling")]
    [SerializeField]
    private Transform scrollObject;

    private Vector3 initialMousePosition;

    private bool currentlyScrolling;

    private float mouseDistance;    // The distance between the initial mouse position and the current one
    private float currentSpeed;     // The current scroll speed
    private float mouseScroll;      // The mouse wheel scroll value

    /**
     * Start is called before the first frame update.
     * 
     * As the current scroll view is under SettingsManager, it will be called when the PC app is first launched.
     * 
     * We don't use OnEnable because it is also called when the scene is changed or loaded.
     */
    private void Start()
    {
        this.currentlyScrolling = false;
        
        // The view always starts at minimumY, the top of the content, whatever position it was
        // saved with in the scene.
        this.scrollObject.localPosition = new Vector3(this.scrollObject.localPosition.x, this.minimumY, this.scrollObject.localPosition.z);
    }

    /**
     * Update is called once per frame.
     * 
     * Here, we check if the user has their mouse pressed and then scroll accordingly.
     * 
     * If not, we allow the user to scroll using the mouse wheel.
     */
    private void Update()
    {
        if (this.currentlyScrolling)
        {
            this.ScrollWithClickHold();
        }

        // Runs every frame, even while click-hold scrolling, so wheel or joystick input adds to
        // the drag movement.
        this.HandleInput();

        if (this.mouseScroll != 0)
        {
            // The input is negated in HandleInput, so a positive wheel delta moves the object
            // down.
            this.ScrollByAmount(this.mouseScroll * this.mouseScrollSpeed);
            this.ClampScrollArea();
        }
    }

    private void HandleInput()
    {
        this.mouseScroll = -Input.mouseScrollDelta.y;

        // If we were not able to get infos about the mouse wheel, we try with the joystick
        if (this.mouseScroll == 0)
        {
            // The wheel takes priority; the joystick is read only when the wheel reports no
            // movement this frame, and its Y is negated the same way as the wheel.
            this.mouseScroll = -InputManager.Instance.InputActions.XRControllers.Joystick.ReadValue<Vector2>().y;
        }

    }

    /**
     * Simply scroll by translating the object.
     * 
     * Positive amount scrolls to the top, negative to the bottom.
     */
    private void ScrollByAmount(float amount)
    {
        this.scrollObject.localPosition += Vector3.up * amount;
    }

    /**
     * Here we want to compute the scroll amount according to the current position of the mouse.
     * 
     * We get the current yPosition and subtract it to the initial yPosition.
     * This will give us how far away we are from the starting point.
     * If this value is above a threshold, then we move the scrolling view.
     * 
     * We also have different speeds according to this distance.
     * It allows to scroll faster when our cursor is further away from the initial point that when it is closer.
     */
    private void ScrollWithClickHold()
    {
        // When $cursorPositon.y is above $initialMousePosition.y, we scroll up.
        // When $cursorPositon.y is under $initialMousePosition.y, we scroll down.
        // When it is equal to 0, nothing happens.


        if (this.mouseDistance <= this.thresholds[(int)SettingsManager.CameraMode].firstSpeedThreshold)
        {
            // Multiplying before dividing keeps this in float math; with scrollSpeed 9 this gives
            // 3 units per second.
            this.currentSpeed = this.scrollSpeed * 1 / 3;           // We go 3 times slower in this zone
        }
        else if (this.mouseDistance <= this.thresholds[(int)SettingsManager.CameraMode].secondSpeedThreshold)
        {
            this.currentSpeed = this.scrollSpeed * 2 / 3;           // We go 1.5 times slower in this zone
        }
        else
        {
            this.currentSpeed = this.scrollSpeed;                   // And in this last zone, we are at full speed
        }


        int scrollingDirection = this.GetScrollingDirection();

        // Direction is -1, 0 or 1, so the step is frame-rate independent: at speed 6 and 0.02 s
        // per frame, the object moves 0.12 units.
        this.ScrollByAmount(Time.deltaTime * this.currentSpeed * scrollingDirection);

        // Wheel and joystick scrolling in Update are clamped the same way.
        this.ClampScrollArea();
    }

    /**
     * Allows to keep the scrolled object within certain thresholds.
     */
    private void ClampScrollArea()
    {
        // If we are too low, we stop scrolling
        if (this.scrollObject.localPosition.y < this.minimumY)
        {
            this.scrollObject.localPosition = new Vector3(this.scrollObject.localPosition.x, this.minimumY, this.scrollObject.localPosition.z);
        }
        // If we are too high, we stop scrolling
        else if (this.scrollObject.localPosition.y > this.maximumY)
        {
            this.scrollObject.localPosition = new Vector3(this.scrollObject.localPosition.x, this.maximumY, this.scrollObject.localPosition.z);
        }
    }

    /**
     * Return the scrolling direction according to the current position of the mouse.
     * 
     * If this value is 0, it means that we don't need to scroll.
     * If --- is 1, it means we will scroll upwards.
     * If --- is -1, it means we will scroll downwards.
     */
    private int GetScrollingDirection()
    {
        Vector3 currentLookingPosition = PCInteractor.Instance.GetLookingPosition();
        // This also stores mouseDistance, which ScrollWithClickHold reads to pick the speed zone,
        // so the direction must be computed before that zone is used again next frame.
        this.mouseDistance = Mathf.Abs(currentLookingPosition.y - this.initialMousePosition.y);

        // If we are too close to the initial point, then we don't scroll
        if (this.mouseDistance <= this.thresholds[(int)SettingsManager.CameraMode].minimumThreshold)
        {
            return 0;
        }

        // Only the vertical offset matters; horizontal cursor movement never scrolls.
        if (currentLookingPosition.y > this.initialMousePosition.y)
        {
            return 1;
        }
        if (currentLookingPosition.y < this.initialMousePosition.y)
        {
            return -1;
        }

        return 0;
    }

    /**
     * Begin the scrolling process.
     * 
     * The currentlyScrolling variable is used in the Update() method as a boolean.
     * 
     * We also save the initial position of the cursor, as we will need it each frame to compute our distance.
     */
    public void StartScrolling()
    {
        this.currentlyScrolling = true;
        // The anchor is captured once per press; the distance is measured from here until
        // StopScrolling.
        this.initialMousePosition = PCInteractor.Instance.GetLookingPosition();
    }

    /**
     * Stop the scrolling process.
     */
    public void StopScrolling()
    {
        this.currentlyScrolling = false;
    }
}
