/*
 * Restarts the train through the town manager when a train-tagged collider enters this trigger.
 */
using UnityEngine;

public class ResetTrain : MonoBehaviour
{
    [SerializeField]
    private TownManager townManager;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == Defines.trainTag)
        {
            townManager.RestartTrain();
        }
    }
}
