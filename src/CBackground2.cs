/*
 * Scrolls like CBackground1 but at half its factor, so this layer moves more slowly for the same
 * player velocity; its animation is frozen whenever the player is not moving right.
 */
using UnityEngine;

public class CBackground2 : MonoBehaviour
{
    public Animator _anim;

    public CPlayer _player;
    private Rigidbody2D playerRbody;

    // Use this for initialization
    void Start()
    {
        _anim.speed = 0f;
        playerRbody = _player.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerRbody.velocity.x > 0f)
        {
            MoveBackground(true);
        }
        else
        {
            MoveBackground(false);
        }
    }

    private void MoveBackground(bool isMove)
    {
        if (isMove)
        {
            // Example: velocity 5 gives speed 0.025.
            _anim.speed = 0.005f * playerRbody.velocity.x;
        }
        else
        {
            _anim.speed = 0f;
        }
    }
}
