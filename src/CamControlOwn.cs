/*
 * Collects every object tagged right, left, up or down into one array along with its renderer,
 * then on each physics step moves this object by touch drags. If a tagged object is visible, the
 * object is instead shifted a fixed 40 units along one axis. Start must run before FixedUpdate,
 * because the scan in FixedUpdate indexes the arrays built there. The condition field carries the
 * result of that scan into the switch that applies the move.
 */
using UnityEngine;

public class CamControlOwn : MonoBehaviour {
    public Renderer[] allObstacle;
    public GameObject[] rightLimit;
    public GameObject[] leftLimit;
    public GameObject[] upLimit;
    public GameObject[] downLimit;
    public GameObject[] allObjects;
    /// <summary>
    /// Move code set by the visibility scan: 0 is a free drag, 1 right, 2 left, 3 up, 4 down.
    /// </summary>
    int condition = 0;
    /// <summary>
    /// Read position inside whichever tag array is currently being copied.
    /// </summary>
    int sourceIndex = 0;



    void Start ()
    {
            rightLimit = GameObject.FindGameObjectsWithTag("right");
            leftLimit = GameObject.FindGameObjectsWithTag("left");
            upLimit = GameObject.FindGameObjectsWithTag("up");
            downLimit = GameObject.FindGameObjectsWithTag("down");
            // Each tag group fills a consecutive block. For example, 2 right, 1 left, 3 up and 0
            // down objects give 6 slots: right in 0–1, left in 2, up in 3–5.
            allObjects = new GameObject[rightLimit.Length + upLimit.Length + downLimit.Length + leftLimit.Length];

            Debug.LogError("len : " + allObjects.Length);
            for (int i = 0; i < rightLimit.Length; i++)
            {
                allObjects[i] = rightLimit[sourceIndex];
                Debug.LogError("i" + i);
                sourceIndex++;
            }
            Debug.LogError("len : " + allObjects.Length);
            // sourceIndex restarts at 0 for each block, while i carries on from where the previous
            // block ended.
            sourceIndex = 0;
            for (int i = rightLimit.Length; i < leftLimit.Length + rightLimit.Length; i++)
            {
                allObjects[i] = leftLimit[sourceIndex];
                Debug.LogError("i1" + i);
                sourceIndex++;
            }
            sourceIndex = 0;
            for (int i = rightLimit.Length + leftLimit.Length; i < upLimit.Length + rightLimit.Length + leftLimit.Length; i++)
            {
                allObjects[i] = upLimit[sourceIndex];
                Debug.LogError("i2" + i);
                sourceIndex++;
            }
            sourceIndex = 0;
            // The down block fills whatever slots remain, so this loop is bounded by the total
            // length.
            for (int i = rightLimit.Length + leftLimit.Length + upLimit.Length; i < allObjects.Length; i++)
            {
                allObjects[i] = downLimit[sourceIndex];
                Debug.LogError("i3" + i);
                sourceIndex++;
            }
            // Parallel to allObjects, so index x names the same object in both arrays; FixedUpdate
            // relies on this pairing.
            allObstacle = new Renderer[allObjects.Length];
            for (int i = 0; i < allObjects.Length; i++)
            {
                allObstacle[i] = allObjects[i].GetComponent<Renderer>();
            }
            Debug.LogError("all  : " + allObjects.Length);
        }

    /// <summary>
    /// Each touch in the Moved phase is handled separately, so two moving fingers apply two moves
    /// in one step.
    /// </summary>
    void FixedUpdate ()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                Vector2 Direction = Input.GetTouch(i).deltaPosition;
                // The scan stops at the first visible object, and that object's tag decides
                // condition. If none is visible, condition ends as 0. If the arrays are empty, the
                // loop never runs and condition keeps its value from the previous step.
                for (int x= 0; x < allObjects.Length; x++)
                {
                    
                        if (allObstacle[x].isVisible)
                        {
                            
                            if (allObjects[x].gameObject.CompareTag("right"))
                            {
                                condition = 1;
                            }
                            else if (allObjects[x].gameObject.CompareTag("left"))
                            {
                                condition = 2;
                            }
                            else if (allObjects[x].gameObject.CompareTag("up"))
                            {
                                condition = 3;
                            }
                            else if (allObjects[x].gameObject.CompareTag("down"))
                            {
                                condition = 4;
                            }
                            else
                            {
                                condition = 0;
                            }
                            break;
                        }
                        else
                        {
                            condition = 0;
                        }
                }

                switch (condition)
                {
                    case 0:
                        // Moves against the finger at 0.2 per pixel: a delta of (10, -5) shifts
                        // the object by (-2, 1). Z is reset to 0.
                        transform.localPosition = new Vector3(transform.localPosition.x + Direction.x * -.2f, transform.localPosition.y + Direction.y * -.2f, 0);
                        Debug.LogError("0");
                        break;
                    case 1: Debug.LogError("1");
                        // Cases 1 to 4 each shift one axis by 40 and set the other axes to 0.
                        transform.localPosition = new Vector3(transform.localPosition.x + 40, 0, 0);
                        break;
                    case 2: Debug.LogError("2");
                        transform.localPosition = new Vector3(transform.localPosition.x - 40, 0, 0);
                        break;
                    case 3: Debug.LogError("3");
                        transform.localPosition = new Vector3(0, transform.localPosition.y - 40, 0);
                        break;
                    case 4: Debug.LogError("4");
                        transform.localPosition = new Vector3(0, transform.localPosition.y + 40, 0);
                        break;

                }
            }
        }
    }
}
