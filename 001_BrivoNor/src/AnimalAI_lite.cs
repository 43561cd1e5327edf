/*
 * Drives a wandering animal. Update reads a set of state flags each frame, moves and turns the
 * transform, and sets Animator bools from them. The Wander coroutine changes those flags over a
 * randomized timeline. Only one Wander runs at a time: it sets isWandering before its first yield,
 * and Update starts a new one only after it clears the flag. Trigger zones tagged SleepTr or EatTr
 * set sleep or eating, and the next Wander run waits those out before resetting them.
 */
using UnityEngine;

public class AnimalAI_lite : MonoBehaviour
{
    public GameObject animal;

    bool isWandering = false;
    bool isRotateLeft = false;
    bool isRotateRight = false;
    bool isWalking = false;
    public float moveSpeed = 2;

    [Header("Wait Time")]
    public float waitMin = 1;
    public float waitMax = 2;

    [Header("Walk Time")]
    public float walkMin = 1;
    public float walkMax = 2;

    [Header("Sit Time")]
    public float sitMin = 1;
    public float sitMax = 2;

    bool Sit = false;

    float angle_rotation = 0;

    public float rotSpeed = 100;
    public float obstacleRange = 5;
    public float wanderRange = 10;

    [Header("Sleep Time")]
    public int sleepMin = 1;
    public int sleepMax = 2;

    [Header("Eat Time")]
    public int eatTime = 2;

    bool WalkRotate = false;

    System.Collections.IEnumerator coroutine;

    Animator anim;
    Vector3 startpos;
    private bool sleep = false;
    private bool eating = false;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Captured once, so wanderRange is measured from the spawn point, not from wherever the
        // animal later stands.
        startpos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // StartCoroutine runs Wander up to its first yield, which sets isWandering, so the next
        // frame does not start a second copy.
        if (!isWandering)
        {
            StartCoroutine(Wander());
        }

        //OUT OF RANGE REDIRECT TO CENTER OF WANDER COORD

        if (Vector3.Distance(startpos, transform.position) > wanderRange)
        {
            // Applied every frame while outside the range. Combined with the forward Translate of
            // walking, this steers the animal back toward startpos.
            transform.LookAt(startpos);

        }

        if (isRotateRight == true)
        {
            transform.Rotate(transform.up * Time.deltaTime * rotSpeed);
        }

        if (isRotateLeft == true)
        {
            transform.Rotate(transform.up * Time.deltaTime * -rotSpeed);
        }

            RaycastHit hit;

            // A sphere of radius 1 is cast along forward. A hit closer than obstacleRange adds a
            // random turn of 100 to 200 degrees per second, scaled by deltaTime, so the turn
            // builds over frames until the path is clear.
            if (Physics.SphereCast(new Ray(transform.position, transform.forward), 1f, out hit))
            {
                if (hit.distance < obstacleRange)
                {
                    float angle = Random.Range(100f, 200f);
                    transform.Rotate(transform.up * Time.deltaTime * angle);
                }
            }
        

        // The blocks after this one set the same Animator bools again, so later blocks win. For
        // example, when eating and Sit are both true, the eat block overrides the sit pose.
        if (!isRotateRight && !isRotateLeft && !isWalking && !Sit && !sleep && !eating)
        {
            anim.SetBool("IsIdle", true);
            anim.SetBool("IsEat", false);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsSleep", false);
            anim.SetBool("IsSit", false);
        }

        else if (Sit == true && isWalking == false)
        {
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsSleep", false);
            anim.SetBool("IsSit", true);
            anim.SetBool("IsEat", false);
        }

        // The movement flags are cleared every frame while sleeping, so sleep holds until Wander
        // resets the flag.
        if (sleep == true)
        {
            isWalking = false;
            WalkRotate = false;
            isRotateRight = false;
            isRotateLeft = false;
            anim.SetBool("IsSleep", true);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsSit", false);
            anim.SetBool("IsEat", false);
        }
        
        if(eating == true)
        {
            isWalking = false;
            WalkRotate = false;
            isRotateRight = false;
            isRotateLeft = false;
            anim.SetBool("IsEat", true);
            anim.SetBool("IsSleep", false);
            anim.SetBool("IsWalk", false);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsSit", false);
        }

        if (isWalking == true && sleep == false)
        {
            transform.Translate(0, 0, moveSpeed * Time.deltaTime);
            anim.SetBool("IsWalk", true);
            anim.SetBool("IsIdle", false);
            anim.SetBool("IsSleep", false);
            anim.SetBool("IsSit", false);
            anim.SetBool("IsEat", false);
        }

        if (WalkRotate == true)
        {
            transform.Rotate(transform.up * Time.deltaTime * rotSpeed);
        }

    }

    System.Collections.IEnumerator Wander()
    {
        float rotTime = Random.Range(0.1f, 0.5f);
        // The int overload excludes its max, so this is always 0. rotateLorR below is 1 or 2.
        int rotateWait = Random.Range(0, 1);
        int rotateLorR = Random.Range(1, 3);
        float walkWait = Random.Range(waitMin, waitMax);
        float walkTime = Random.Range(walkMin, walkMax);
        float sitNow = Random.Range(sitMin, sitMax);
        float walkRot = Random.Range(0.2f, 1.5f);
        int sleepTime = Random.Range(sleepMin, sleepMax);

        isWandering = true;

        // With the defaults, walkWait lies between 1 and 2, so any value above 1, such as 1.5,
        // makes the animal sit for sitNow seconds first.
        if (walkWait > 1)
        {
            Sit = true;
            yield return new WaitForSeconds(sitNow);
            Sit = false;
        }

        // Checked only at this point in a cycle. A trigger that arrives later is waited out on the
        // next run, although Update already shows the sleep pose.
        if (sleep == true)
        {
            isWalking = false;
            yield return new WaitForSeconds(sleepTime);
            sleep = false;
        }

        if (eating == true)
        {
            isWalking = false;
            yield return new WaitForSeconds(eatTime);
            eating = false;
        }

        // Example with walkWait 1.5 and walkTime 1.5: idle for 3 s, walk for 1.5 s, skip the turn,
        // walk 1.5 s more, then stop and turn.
        yield return new WaitForSeconds(walkWait);

        yield return new WaitForSeconds(walkTime);

        isWalking = true;

        yield return new WaitForSeconds(walkTime);

        // With the default walk range of 1 to 2, this walking turn is skipped unless walkMax is
        // raised to 3 or more.
        if (walkTime >= 3)
        {
            WalkRotate = true;
            isWalking = true;

            if (rotateLorR == 1)
            {
                isRotateRight = true;
                yield return new WaitForSeconds(walkRot);
                isRotateRight = false;
            }

            if (rotateLorR == 2)
            {
                isRotateLeft = true;
                yield return new WaitForSeconds(walkRot);
                isRotateLeft = false;
            }
            WalkRotate = false;
        }

        yield return new WaitForSeconds(walkTime);

        isWalking = false;

        yield return new WaitForSeconds(rotateWait);

        if (rotateLorR == 1)
        {
            isRotateRight = true;
            yield return new WaitForSeconds(rotTime);
            isRotateRight = false;
        }

        if (rotateLorR == 2)
        {
            isRotateLeft = true;
            yield return new WaitForSeconds(rotTime);
            isRotateLeft = false;
        }

        isWandering = false;
    }

    /// <summary>
    /// Only sets flags. Update applies the pose and stops movement on the next frame.
    /// </summary>
    void OnTriggerEnter(Collider zone)
    {
        if (zone.CompareTag("SleepTr") == true)
        {
            sleep = true;
            isWalking = false;
        }

        if (zone.CompareTag("EatTr") == true)
        {
            eating = true;
            isWalking = false;
        }
    }
}
