/*
 * After a 3 s delay, moves a cursor object toward the mouse and grows whatever it overlaps. It
 * logs an end once an overlapped object's scale passes 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clicker : MonoBehaviour
{
    public float movValue;
    Vector3 newPos;

    bool canMove;
    void Start()
    {
        canMove = false;
        // Invoke runs on scaled time, so the 3 s start delay stretches if the time scale is
        // lowered.
        Invoke("AllowToMove",3);
    }

    void Update()
    {
        if (!canMove)
            return;
       Move();
    }

   void Move()
    {
        // The mouse point is flattened to z = 0, so the cursor stays on that plane.
        newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        newPos.z = 0;
        // movValue × deltaTime is the fraction of the gap closed each frame; a value of
        // 1/deltaTime or more snaps straight to the mouse.
        transform.position = Vector3.Lerp(transform.position, newPos, movValue * Time.deltaTime);
    }
    void AllowToMove()
    {
        canMove = true;
    }

    private void OnTriggerStay(Collider cols)
    {
        // Doubles every physics step while overlapping until past 3, so scale 1 passes 3 on the
        // second step.
        if (cols.gameObject.transform.localScale.x <= 3)
            cols.gameObject.transform.localScale *= 2 ;
        if(cols.gameObject.transform.localScale.x > 3)
        {
            EndGame();
        }
    }

    void EndGame()
    {
        Debug.Log("ended");
    }
}
