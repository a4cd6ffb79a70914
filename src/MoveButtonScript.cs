/*
 * Slides a UI element from a start to a finish local position over 0.7 s. MoveButton snaps to the
 * start, sets Move and zeroes the timer. Update adds deltaTime/0.7 each frame and lerps until the
 * timer passes 1, then clears Move, which SkinScript reads as a busy flag.
 */
using UnityEngine;

public class MoveButtonScript : MonoBehaviour
{
    public bool Move;
    private Vector2 _startPosition;
    private Vector2 _finishPosition;
    private float _timer;

    void Update()
    {
        _timer += Time.deltaTime/0.7f;
        if (Move)
        {
            transform.localPosition = new Vector2(Mathf.Lerp(_startPosition.x, _finishPosition.x, _timer),
                Mathf.Lerp(_startPosition.y, _finishPosition.y, _timer));
            if (_timer > 1)
                Move = false;
        }
    }

    void StartTimer()
    {
        _timer = 0;
    }

    public void MoveButton(Vector2 Start, Vector2 Finish)
    {
        _startPosition = Start;
        _finishPosition = Finish;
        transform.localPosition = Start;
        Move = true;
        StartTimer();
    }
}
