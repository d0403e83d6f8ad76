using UnityEngine;
public class GameObjectMove : MonoBehaviour
{
    private float moveOffset;
    private bool moveRightLeft;
    private bool moveLeftRight;
    private bool moveUpDown;
    private bool moveDowmUp;
    public EDirType theType = EDirType.right;
    public float moveSpeed = 1f;
    public float moveDistance = 20f;
    private Vector3 diff;
    /// <summary>
    /// Running sum of the offsets requested each frame. Its x or y is checked against plus or minus
    /// moveDistance to turn the motion around.
    /// </summary>
    private Vector3 acc = Vector3.zero;
    void Start()
    {
        JudgeMoveDir();
    }
    void Update()
    {

        // GetInt returns 0 when the key is absent, so the object keeps moving until OverGuide is
        // stored as nonzero.
        if (PlayerPrefs.GetInt("OverGuide") == 0)
        {
            if (moveRightLeft || moveLeftRight)
            {

                Move_Right_Left();
            }
            if (moveUpDown || moveDowmUp)
            {
                Move_Up_Down();
            }
        }
    }
    /// <summary>
    /// Sets one axis flag and the starting sign of the offset: right and up start positive, left
    /// and down start negative.
    /// </summary>
    public void JudgeMoveDir()
    {
        switch (theType)
        {
            case EDirType.right:
                moveRightLeft = true;
                moveOffset = moveSpeed;
                break;
            case EDirType.left:
                moveLeftRight = true;
                moveOffset = -moveSpeed;
                break;
            case EDirType.up:
                moveUpDown = true;
                moveOffset = moveSpeed;
                break;
            case EDirType.down:
                moveDowmUp = true;
                moveOffset = -moveSpeed;
                break;
        }
    }

    public void Move_Right_Left()
    {
        acc.x += moveOffset;
        // With moveSpeed 1 and moveDistance 20, acc.x climbs to 20, reverses, falls to -20, then
        // climbs again.
        if (acc.x >= moveDistance)
        {
            moveOffset = -moveSpeed;
        }
        if (acc.x <= -moveDistance)
        {
            moveOffset = moveSpeed;
        }
        // MoveTowards caps each step at half the seconds since start. At one second a step of 1 is
        // cut to 0.5; from two seconds on it passes in full.
        diff = Vector3.MoveTowards(transform.localPosition, transform.localPosition + new Vector3(moveOffset, 0, 0), 0.5f * Time.time);
        transform.localPosition = diff;
    }
    public void Move_Up_Down()
    {
        acc.y += moveOffset;
        if (acc.y >= moveDistance)
        {
            moveOffset = -moveSpeed;
        }

        if (acc.y <= -moveDistance)
        {
            moveOffset = moveSpeed;
        }
        // Uses the same cap as the horizontal move, applied along y.
        diff = Vector3.MoveTowards(transform.localPosition, transform.localPosition + new Vector3(0, moveOffset, 0), 0.5f * Time.time);
        transform.localPosition = diff;
    }


}
