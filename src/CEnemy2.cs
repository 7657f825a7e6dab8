/*
 * A ground enemy with a Spine skeleton that loops Idle and plays a short Attack animation when the
 * player touches it. Unlike CEnemy1, contact only changes the animation here and does not touch
 * player or game state. SetPosition and SetMove give the same random vertical offset and endless
 * bob as CEnemy1.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class CEnemy2 : MonoBehaviour
{
	public bool isMoving;
	public SkeletonAnimation _enemy2;

	private void Awake()
	{
		isMoving = false;
	}

	private void Start()
	{
		_enemy2.state.SetAnimation(0, "Idle", true);
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		//플레이어와 충돌하면
		if (collision.gameObject.tag == "PLAYER")
		{
			//적 애니메이션 실행						
			StopCoroutine("IdleCoroutine");
			_enemy2.state.SetAnimation(0, "Attack", false);
			// Started by name so the StopCoroutine call above can cancel it. A second hit within
			// 0.35 s restarts the timer, so Idle resumes 0.35 s after the latest hit.
			StartCoroutine("IdleCoroutine");
		}
	}


	IEnumerator IdleCoroutine()
	{
		yield return new WaitForSeconds(0.35f);
		//적 애니메이션 실행	
		_enemy2.state.SetAnimation(0, "Idle", true);
	}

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

		// The bounds stay fixed from the starting height. Each branch yields once, so a frame
		// moves one step. The direction flips on the first frame at or past a bound, which can
		// overshoot it by up to one step.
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
