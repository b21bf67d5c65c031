/*
 * Pans the background from the origin to a randomly chosen bgPosArr target, then back to the
 * origin, and repeats each time OnEndBGPos is called at a tween's end. The z of each target is
 * used as the tween duration, and the outbound duration is reused for the return trip.
 */
using UnityEngine;

public class MovingBGController : MonoBehaviour
{
    public TweenPosition bgTweenPosition;

    public Vector3[] bgPosArr;

    public Transform bgTransform;

    #region
    private void OnEnable()
    {
        SetBGPos();
    }

    private void SetBGPos()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1.
        int _randomIndex = Random.Range(0, bgPosArr.Length);

        Vector3 _fromValue = Vector3.zero;
        Vector3 _toValue = Vector3.zero;
        float _durationValue = 0f;

        var _localPos = bgTransform.localPosition;

        // An off-origin position means the outbound move has finished, so this tween returns home.
        // For example, target (100, 50, 3) goes out over 3 seconds and comes back over the same 3
        // seconds.
        if (_localPos.x != 0 || bgTransform.localPosition.y != 0)
        {
            _fromValue = bgTransform.localPosition;
            _toValue = Vector3.zero;
            _durationValue = lastDuration;
        }
        else
        {
            _fromValue = Vector3.zero;
            _toValue = bgPosArr[_randomIndex];
            _durationValue = bgPosArr[_randomIndex].z;
            lastDuration = _durationValue;
        }

        ResetAndPlayTweener(_fromValue, _toValue, _durationValue);
    }

    /// <summary>
    /// Holds the outbound duration so the return tween can use it.
    /// </summary>
    private float lastDuration;

    private void ResetAndPlayTweener(Vector3 _from , Vector3 _to , float _duration)
    {
        bgTweenPosition.enabled = true;

        // The tween is reset before from and to change, so it restarts at its beginning.
        bgTweenPosition.ResetToBeginning();

        bgTweenPosition.from = _from;
        bgTweenPosition.to = _to;

        bgTweenPosition.duration = _duration;

        bgTweenPosition.PlayForward();
    }

    public void OnEndBGPos()
    {
        SetBGPos();
    }
    #endregion
}
