/*
 * A flying enemy that follows the player from platform to platform. Its manager calls MoveToTarget
 * with a platform's enemy point. The enemy waits for Idle and then WAIT_TIME seconds, flies there,
 * and plays Stop. The Complete handler chains Stop into ladder_down, then Attack, then ladder_UP,
 * then back to Idle. Attack either ends the run or climbs back, and shows a message sprite. A
 * looping sound plays while effects are on, with its volume fading by distance to the player.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;


public class CFloatingEnemy : MonoBehaviour
{
	public float MOVE_SPEED = 5f;
	public int WAIT_TIME;
	public SkeletonAnimation _enemy;
	public int ATT_TIME = 3;
	private CGameManager _gameManager;
	public GameObject _inputPanel;
	public SpriteRenderer _messageRenderer;
	public Sprite[] messageSprites;
	public AudioSource _audioSource;
	public GameObject player;

	private void Awake()
	{
		_messageRenderer.sprite = null;
	}

    private void Start()
    {
		
		_gameManager = GameObject.FindGameObjectWithTag("GAME_MANAGER").GetComponent<CGameManager>();
		player = GameObject.FindGameObjectWithTag("PLAYER");
		_enemy.state.SetAnimation(0, "Idle", true);

		// Chooses the next step by comparing the animation state's text form with animation names.
		// Only the ends of Stop, ladder_down and ladder_UP move the chain on.
		_enemy.state.Complete += delegate
		{
			if(_enemy.state.ToString() == "Stop")
            {
				_enemy.state.SetAnimation(0, "ladder_down", false);
            }
			else if (_enemy.state.ToString() == "ladder_down")
			{
				Attack();
			}
			else if (_enemy.state.ToString() == "ladder_UP")
            {
				_enemy.state.SetAnimation(0, "Idle", true);
			}
			else if(_enemy.state.ToString() == "Idle")
            {
				return;
            }
		};
	}

    private void Update()
    {
		if (CUser.user.GetEffectOnOff())
		{
			if (!_audioSource.isPlaying)
			{
				_audioSource.Play();
			}

			//임시 소리 크기 조절
			float distance = Vector3.Distance(this.player.transform.position, this.transform.position);
			// Volume is full within 6 units, silent from 20, and linear in between. At 13 units it
			// is 1 - 7/14 = 0.5.
			if (distance <= 6)
			{
				_audioSource.volume = 1;
			}
			else if (distance >= 20)
			{
				_audioSource.volume = 0;
			}
			else
			{
				distance = 1 - (distance - 6) / 14;
				_audioSource.volume = distance;
			}
		}
		else
		{
			_audioSource.Stop();
		}
	}

    public void MoveToTarget(GameObject targetObjChild, GameObject targetObj)
	{

		//스핀주의점 : 애니메이션 컨트롤 할 때
		//갑자기 넘어가면 혼자 리셋해버림
		//애니메이션 실행 후 실행해주어야 함 (super urgent)
		if(targetObjChild.transform.position.x - this.transform.position.x >= 0f)
        {
			//오른쪽
			_enemy.skeleton.flipX = false;
		}
        else
        {
			//왼쪽
			_enemy.skeleton.flipX = true;
		}
		// Cancels any earlier move, so only the newest target is followed.
		StopAllCoroutines();
		StartCoroutine(MoveCoroutine(targetObjChild, targetObj));
	}

	

	IEnumerator MoveCoroutine(GameObject targetObjChild, GameObject targetObj)
	{		
		// Waits for the looping Idle, so a new move never cuts into the drop, attack and climb
		// chain.
		while(_enemy.state.ToString() != "Idle")
		{
			yield return null;
		}

		_messageRenderer.sprite = null;
		
		int tempTime = 0;
		// Counts whole seconds: WAIT_TIME 3 waits 3 s, and 0 or less goes straight to moving.
		while (true)
		{
			if (tempTime >= WAIT_TIME)
				break;
			++tempTime;

			yield return new WaitForSeconds(1f);
		}


		tempTime = 0;
		while (true)
		{
			float step = MOVE_SPEED * Time.deltaTime; // calculate distance to move
			if (targetObjChild == null)
			{
				yield break;
			}
			transform.position = Vector3.MoveTowards(transform.position, targetObjChild.transform.position, step);

			// MoveTowards lands exactly on the target once it is within one step, so this exact
			// equality ends the approach.
			if (transform.position == targetObjChild.transform.position)
			{
				break;
			}

			yield return null;
		}

		tempTime = 0;
		// Starts the Complete chain that leads to ladder_down and then Attack.
		_enemy.state.SetAnimation(0, "Stop", false);
		yield return null;
	}

	public void MoveStop()
	{
		StopAllCoroutines();
	}

	public void MoveStart()
	{
		_enemy.state.SetAnimation(0, "Idle", true);
		_messageRenderer.sprite = null;
	}

	void Attack()
	{
		// While the input panel is open, the enemy climbs back without checking for the player and
		// shows message sprite 1.
		if(_inputPanel.activeSelf)
        {
			_enemy.state.SetAnimation(0, "ladder_UP", false);
			_messageRenderer.sprite = messageSprites[1];
			return;
        }
		Debug.Log("Attack");
		// The box is centred 5 units below, 2 wide and 10 tall. It reaches from the enemy's height
		// to 10 units under it, and 1 unit to each side.
		Collider2D[] colliders = Physics2D.OverlapBoxAll(new Vector2(transform.position.x, transform.position.y - 5), new Vector2(2, 10), 0);
		bool isITouch = false;
		foreach (Collider2D collider in colliders)
		{
			if (collider.tag == "PLAYER")
            {
				isITouch = true;
				break;
            }
		}
		if(isITouch)
        {
			//플레이어 죽음 처리
			CPlayer.isDead = true;
			//GameManager에게 게임오버를 알림
			_gameManager.ShowGameover(1);

			_messageRenderer.sprite = messageSprites[0];
		}
        else
        {
			_enemy.state.SetAnimation(0, "ladder_UP", false);
			_messageRenderer.sprite = messageSprites[1];
		}
		
	}
}
