/*
 * Makes a ground piece fall away once a collider leaves it. Its collider is turned off, then a
 * coroutine spins it, moves it down, shrinks it and destroys it. Any CPlayer under it is detached
 * first, so the player is not removed with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CStartGround : MonoBehaviour
{
    private void OnCollisionExit2D(Collision2D collision)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        StartCoroutine("DeleteFirstGround");
    }

    // 땅 컴포넌트에 붙여서, 처음에 떨어지는 연출.
    IEnumerator DeleteFirstGround()
    {
        // Rotating right by 270 degrees about z gives (0,-1,0), so the ground moves straight down
        // at 5 units per second.
        Vector3 dir = Quaternion.AngleAxis(270, Vector3.forward) * Vector3.right;

        // 플레이어가 올라가있으면, 부모에서 자식을 없앤다.
        if(transform.GetComponentInChildren<CPlayer>() != null)
        { 
            transform.GetComponentInChildren<CPlayer>().transform.SetParent(null);
        }

        while (true)
        {
            // 빙글빙글 돌기
            float rotAmount = 360f * Time.deltaTime;
            float curRot = transform.localRotation.eulerAngles.z;
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, curRot + rotAmount));

            // 이동
            transform.position += dir * Time.deltaTime * 5;

            // 축소
            if (transform.localScale.x >= 0)
            {
                // Shrinks by 1 unit per second on each axis; from a scale of 1, the loop ends
                // after about a second, when x drops below 0.
                transform.localScale -= new Vector3(Time.deltaTime, Time.deltaTime, 0);
            }
            else
            {
                break;
            }
            yield return null;
        }

        // 플레이어가 올라가있으면, 부모에서 자식을 없앤다.
        if (transform.GetComponentInChildren<CPlayer>() != null)
        {
            // Repeated just before Destroy, which would otherwise remove a child player along with
            // this object.
            transform.GetComponentInChildren<CPlayer>().transform.SetParent(null);
        }

        Destroy(this.gameObject);
    }
}
