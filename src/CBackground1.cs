/*
 * Plays a background animation at a speed proportional to the player's horizontal velocity, using
 * the Rigidbody2D looked up once in Start, and freezes it when the player is still or moving left.
 */
using UnityEngine;

public class CBackground1 : MonoBehaviour
{
    public Animator _anim;

    public CPlayer _player;
    private Rigidbody2D playerRbody;

    // Use this for initialization
    void Start()
    {
        playerRbody = _player.GetComponent<Rigidbody2D>();
        _anim.speed = 0f;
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
            // The factor is 1% of velocity, so moving right at 5 units per second gives speed
            // 0.05.
            _anim.speed = 0.01f * playerRbody.velocity.x;
        }
        else
        {
            _anim.speed = 0f;
        }
    }
}
