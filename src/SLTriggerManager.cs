/*
 * Fires UnityEvents when an object carrying the target tag enters this 2D trigger. It fires either
 * one event, or one of a left/right pair chosen by which side of this object the entering object
 * lies on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SLTriggerManager : MonoBehaviour
{
    public bool triggerOnce = true;
    public bool hasTrigged = false;
    public UnityEvent endingTriggerEvent;
    public bool isTriggerDirectionAffectEvent;
    public UnityEvent endingTriggerEvent_Left;
    public UnityEvent endingTriggerEvent_Right;

    public string target = "Player";

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == target)
        {
            if (triggerOnce && hasTrigged)
            {
                return;
            }
            // Set on every firing even when triggerOnce is false; it only blocks later entries
            // when triggerOnce is true.
            hasTrigged = true;
            if (!isTriggerDirectionAffectEvent)
            {
                if (endingTriggerEvent != null)
                {
                    endingTriggerEvent.Invoke();
                }
            }
            else
            {
                var coliderPos = coll.transform.position;
                // Only a strictly greater x counts as right; an equal x goes to the left event.
                if (coliderPos.x > transform.position.x)
                {
                    if (endingTriggerEvent_Right != null)
                    {
                        endingTriggerEvent_Right.Invoke();

                    }
                }
                else
                {
                    if (endingTriggerEvent_Left != null)
                    {
                        endingTriggerEvent_Left.Invoke();

                    }
                }
            }

        }
    }



}
