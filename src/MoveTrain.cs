/*
 * Slides the object along its local forward axis each frame while externally set moving is on.
 */
using UnityEngine;

public class MoveTrain : MonoBehaviour
{
    public bool isMoving;

    public float moveSpeed = 10f;

    void Start()
    {
    }

    public void setupTrainMovement(bool isTheTrainMoving)
    {
        isMoving = isTheTrainMoving;
    }

    void Update()
    {
        if (isMoving)
        {
            // Scaling by deltaTime makes moveSpeed units per second, independent of frame rate.
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        }
    }
}
