/*
 * Spawns at most one floating enemy at start and relays player events to it. After a move, it
 * finds the platform whose index matches CGameManager.currIdx and sends the enemy to that
 * platform's enemy point. Continue returns the enemy to Idle, and death stops its movement.
 */
using UnityEngine;

public class CFloatingEnemyManager : MonoBehaviour
{
	public GameObject _spawnPos;
	public GameObject _floatingEnemyPrefab;
	public CGroundGenerator _groundGenerator;
	private CFloatingEnemy _floatingEnemy;
	public bool isFloatingEnemyOn;
	public GameObject _inputPanel;

	void Start()
	{
		// The enemy exists only when this flag is on, which is why every public method also
		// returns early when it is off.
		if (!isFloatingEnemyOn)
			return;

		GameObject tempObj = Instantiate(_floatingEnemyPrefab, _spawnPos.transform.position, Quaternion.identity);
		_floatingEnemy = tempObj.GetComponent<CFloatingEnemy>();
		_floatingEnemy._inputPanel = _inputPanel;

	}

	public void PlayerMoved()
    {
		if (!isFloatingEnemyOn)
			return;

		GameObject childObj = null;
        GameObject parentObj = null;
        
        // The first entry whose groundIdx equals CGameManager.currIdx wins. GROUND and
        // SPECIAL_GROUND objects carry different components, so each tag reads its own enemyPoint.
        foreach (GameObject obj in _groundGenerator.GroundPrefabsList)
        {
            if (obj == null)
                continue;

            if (obj.tag == "GROUND")
            {
                if (obj.gameObject.GetComponent<CGround>().groundIdx == CGameManager.currIdx)
                {
                    childObj = obj.gameObject.GetComponent<CGround>().enemyPoint;
                    parentObj = obj;
                    break;
                }
            }
            else if (obj.tag == "SPECIAL_GROUND")
            {
                if (obj.gameObject.GetComponent<CGroundSpecial>().groundIdx == CGameManager.currIdx)
                {
                    childObj = obj.gameObject.GetComponent<CGroundSpecial>().enemyPoint;
					parentObj = obj;
					break;
                }
            }
        }

        _floatingEnemy.MoveToTarget(childObj, parentObj);
    }

    public void PlayerContinue()
    {
		if (!isFloatingEnemyOn)
			return;

		_floatingEnemy.MoveStart();
	}

    public void PlayerDead()
    {
		if (!isFloatingEnemyOn)
			return;

		_floatingEnemy.MoveStop();
	}
}
