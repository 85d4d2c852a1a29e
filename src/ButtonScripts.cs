/*
 * Grows this object toward a scale of 3 while the Clicker-tagged object is within 5 units. Because
 * the growth only approaches 3, it never passes the limit above which Clicker ends the game.
 */
using UnityEngine;

public class ButtonScripts : MonoBehaviour
{
    bool inRange;
    float distance;
    GameObject clicker;

    Vector3 originalScale;
    Vector3 maxScale = new Vector3(3, 3, 3);
    private void Awake()
    {
        clicker = GameObject.FindGameObjectWithTag("Clicker");
    }

    private void Start()
    {
        originalScale = transform.localScale;
    }

    void Update()
    {
        Vector3 dist = clicker.transform.position - transform.position;
        Debug.Log(dist.magnitude);
        // A distance below 5 counts as in range; 5 or more does not.
        if (dist.magnitude < 5)
        {
            inRange = true;
           
        }
        else
        {
            inRange = false;
        }

        if (inRange)
        {
            // A factor of 3 × deltaTime closes about 5% of the remaining gap per frame at 60 fps.
            transform.localScale = Vector3.Lerp(transform.localScale, maxScale, 3 * Time.deltaTime);
        }
    }
}
