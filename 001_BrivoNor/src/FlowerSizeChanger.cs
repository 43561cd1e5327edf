/*
 * Makes an object's uniform scale drift without end between random sizes. Update eases the scale
 * toward a target every frame, and once the scale gets close, ChangeSize picks the next target
 * around the starting scale.
 */
using UnityEngine;

public class FlowerSizeChanger : MonoBehaviour
{
    [SerializeField] float changeSpeed;
    [SerializeField] float minSize;
    [SerializeField] float maxSize;

    float currentSize;
    float startSize;
    float desiredSize;
    float currentOffset;

    private void Start()
    {
        // currentSize is read only here, so every later target is measured from the initial x
        // scale and not from the current one.
        currentSize = transform.localScale.x;
        desiredSize = currentSize;
    }

    private void Update()
    {
        // Lerp with a rate of changeSpeed times the frame time covers a fraction of the remaining
        // gap each frame, so the scale slows as it nears the target.
        transform.localScale = Vector3.Lerp(transform.localScale, desiredSize * Vector3.one, changeSpeed * Time.deltaTime);

        // The 0.75 threshold is a distance across all three axes, so a new target is chosen before
        // the old one is fully reached.
        if(Vector3.Distance(transform.localScale, desiredSize * Vector3.one) <= 0.75f)
        {
            ChangeSize();
        }
    }

    void ChangeSize()
    {
        // With minSize 1 and maxSize 3, offset is 2 and the step falls between 1 and 2. Its sign
        // is then flipped with even odds.
        float offset = (minSize + maxSize) / 2f;
        float randomOffsetMagnitude = Random.Range(offset/2f, offset);

        int multiplier = 1;
        if(Random.Range(0f, 1f) <= 0.5f) multiplier = -1;

        float targetSize = currentSize + (randomOffsetMagnitude * multiplier);

        // A target past either bound is replaced by half the step from currentSize in the other
        // direction.
        if(targetSize > maxSize) targetSize = currentSize - randomOffsetMagnitude/2f;
        else if(targetSize < minSize) targetSize = currentSize + randomOffsetMagnitude/2f;

        startSize = currentSize;
        desiredSize = targetSize;
        currentOffset = 0;
    }
}
