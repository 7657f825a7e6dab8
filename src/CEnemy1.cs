/*
 * A ground enemy that ends the run on contact. On touch it sets the static CPlayer.isDead and asks
 * the object tagged GAME_MANAGER to show game over with code 1. Spawn code can first shift it
 * vertically with SetPosition and then start an endless up-and-down bob with SetMove, which also
 * marks isMoving.
 */
using UnityEngine;
using System.Collections;

public class CEnemy1 : MonoBehaviour
{
	public bool isMoving;

	private void Awake()
	{
		isMoving = false;
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		//플레이어와 충돌하면
		if(collision.gameObject.tag == "PLAYER")
		{
			//플레이어 죽음 처리
			CPlayer.isDead = true;
			//GameManager에게 게임오버를 알림
			GameObject.FindGameObjectWithTag("GAME_MANAGER").GetComponent<CGameManager>().ShowGameover(1);
		}
	}

	/// <summary>
	/// Seeds Unity's global random generator with the current millisecond plus pivot, so enemies
	/// set up in the same moment get different draws. For example, range 2, distance 1.5 and a draw
	/// of 1 move it up 1.5, and 1.5 is returned.
	/// </summary>
	public float SetPosition(float range, float distance, int pivot)
	{
		//랜덤 넣음
		Random.InitState(System.DateTime.Now.Millisecond + pivot);
		//pivot이란 수  : 넣은 적 고유 수 (0,1,2,3... 적의 개수만큼)
		float randomNum = Random.Range(-range, range);
		//거리는 distance만큼 떨어지게 만듦
		//거리는 range, distance를 곱해서 계산
		transform.position += new Vector3(0, distance * randomNum, 0);

		return (randomNum * distance);
	}

	public void SetMove(float range, float distance, float speed, int pivot)
	{
		Random.InitState(System.DateTime.Now.Millisecond + pivot);
		isMoving = true;

		float moveRange = Random.Range(0.5f, range);
		// With range 4 and a moveRange of 3, the speed falls between 2 and 3 units per second.
		float moveSpeed = Random.Range(range / 2, moveRange);
		StartCoroutine(MoveGround(moveRange, moveSpeed));
	}

	IEnumerator MoveGround(float range, float speed)
	{
		var pos = GetComponent<Transform>();
		//이동 최대, 최소 범위 지정
		float maxPos = pos.position.y + range;
		float minPos = pos.position.y - range;

		//위 아래 이동에 대한 bool값
		bool isUp = true;

		while (true)
		{
			//무한하게 반복

			if (isUp)
			{
				if (pos.position.y < maxPos)
				{
					pos.position += new Vector3(0, Time.deltaTime * speed, 0);
				}
				else
				{
					isUp = false;
				}
				yield return null;
			}

			if (!isUp)
			{
				if (pos.position.y > minPos)
				{
					pos.position -= new Vector3(0, Time.deltaTime * speed, 0);
				}
				else
				{
					isUp = true;
				}
				yield return null;
			}
		}

	}

	

}
