/*
 * Tutorial-scene pickup that behaves like CItem but reports to CGameManagerT. When the
 * PLAYER-tagged object touches it, it plays its sound if effects are on, disables its collider,
 * triggers the Move animation and moves to a screen spot picked by itemType. On arrival it adds to
 * the item, keyboard or gold count, the last by goldSize, and destroys itself. Any other itemType
 * is destroyed without reporting.
 */
using System.Collections;
using UnityEngine;

public class CItemT : MonoBehaviour
{
    public int itemType;
    Animator anim;
    CGameManagerT gameManager;
    public AudioSource _audioSource;

    void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("GAME_MANAGER");
        gameManager = go.GetComponent<CGameManagerT>();

        anim = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Amount passed to ItemGoldCountUp; used only when itemType is 2.
    /// </summary>
    public int goldSize;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "PLAYER")
        {
            if (CUser.user.GetEffectOnOff())
            {
                _audioSource.Play();
            }

            // Without this, staying in contact could start the coroutine again and report the
            // pickup more than once.
            GetComponent<Collider2D>().enabled = false;

            anim.SetTrigger("Move");

            StartCoroutine("DeleteItemCoroutine");
        }
    }

    /// <summary>
    /// Each frame closes 6% of the remaining gap, so the motion slows as the item nears its target.
    /// </summary>
    float _smoothValue = 0.06f;

    IEnumerator DeleteItemCoroutine()
    {
        Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        if (itemType == 0)
        {
            while (true)
            {
                // The viewport point is converted at the near clip plane each frame, so a moving
                // camera still pulls the item to the same spot on screen.
                Vector3 targetPoint = camera.ViewportToWorldPoint(new Vector3(0.35f, 0.9f, camera.nearClipPlane));

                transform.position = Vector3.Lerp(transform.position, targetPoint, _smoothValue);

                float dist = Vector3.Distance(transform.position, targetPoint);
                // The one-unit threshold ends the loop, since fractional steps only approach the
                // target.
                if (dist <= 1.0f)
                {
                    break; // while문 탈출
                }

                yield return null;
            }
            gameManager.ItemCountUp();
        }
        else if (itemType == 1)
        {
            while (true)
            {
                Vector3 targetPoint = camera.ViewportToWorldPoint(new Vector3(0.2f, 0.9f, camera.nearClipPlane));

                transform.position = Vector3.Lerp(transform.position, targetPoint, _smoothValue);

                float dist = Vector3.Distance(transform.position, targetPoint);
                if (dist <= 1.0f)
                {
                    break; // while문 탈출
                }

                yield return null;
            }
            gameManager.ItemKeyboardCountUp();
        }
        else if (itemType == 2)
        {
            while (true)
            {
                Vector3 targetPoint = camera.ViewportToWorldPoint(new Vector3(0.75f, 0.9f, camera.nearClipPlane));

                transform.position = Vector3.Lerp(transform.position, targetPoint, _smoothValue);

                float dist = Vector3.Distance(transform.position, targetPoint);
                if (dist <= 1.0f)
                {
                    break; // while문 탈출
                }

                yield return null;
            }
            gameManager.ItemGoldCountUp(goldSize);
        }

        Destroy(this.gameObject);
    }
}
