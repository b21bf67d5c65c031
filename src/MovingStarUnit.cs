/*
 * Sets the tint of a single star sprite.
 */
using UnityEngine;

public class MovingStarUnit : MonoBehaviour {

    public UISprite star;
    public void SetStarColor(Color _color)
    {
        star.color = _color;
    }
}
