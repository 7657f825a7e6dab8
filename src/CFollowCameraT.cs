/*
 * A training camera that eases toward the player plus an offset on each physics step. It also
 * blends its orthographic size between 5 and 7 depending on _cameraIsPressed. CameraSizeUp and
 * CameraSizeDown drive the size with coroutines, and each cancels the other by name. A player
 * collision with this object ends a training run with game-over code 2.
 */
using UnityEngine;
using System.Collections;


public class CFollowCameraT : MonoBehaviour
{
	public CGameManagerT _gameManager;
	//target
	public Transform _targetPlayer;

	//offset
	public Vector3 _offset;

	//smooth
	public float _smoothValue;

	//size(zoom) = z
	public float _sizeSmoothValue;

	//pressed
	public bool _cameraIsPressed;

	private Camera _camera;

	void Start()
    {
		_camera = GetComponent<Camera>();
    }

    public void CameraSizeUp()
    {
		StopCoroutine("CameraSizeDownCoroutine");
		StartCoroutine("CameraSizeUpCoroutine");
	}
	public void CameraSizeDown()
    {
		StopCoroutine("CameraSizeUpCoroutine");
		StartCoroutine("CameraSizeDownCoroutine");
	}

	IEnumerator CameraSizeUpCoroutine()
    {
		while(true)
        {
			// Here _smoothValue is a rate in size units per second; the size clamps at exactly 7
			// and the loop ends.
			_camera.orthographicSize += _smoothValue * Time.deltaTime;
			if(_camera.orthographicSize >= 7f)
            {
				_camera.orthographicSize = 7f;
				break;
            }
			yield return null;
        }
		
    }
	IEnumerator CameraSizeDownCoroutine()
    {
		while(true)
        {
			_camera.orthographicSize -= _smoothValue * Time.deltaTime;
			if (_camera.orthographicSize <= 5f)
			{
				_camera.orthographicSize = 5f;
				break;
			}
			yield return null;
		}
    }
	void FixedUpdate()
	{
		if (_targetPlayer)
		{
			Vector3 tempPos = new Vector3(_targetPlayer.position.x, _targetPlayer.position.y, transform.position.z);
			// Here _smoothValue is a blend fraction per physics step: 0.1 closes a tenth of the
			// remaining gap each step.
			transform.position = Vector3.Lerp(transform.position, tempPos + _offset, _smoothValue);
		}
		if(_cameraIsPressed && _camera.orthographicSize <= 7f)
        {
			// With _sizeSmoothValue 0.1, a size of 5 becomes 5.2 in one step while pressed.
			_camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 7f, _sizeSmoothValue);
		}
		else if(!_cameraIsPressed && _camera.orthographicSize >= 5f)
        {
			_camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 5f, _sizeSmoothValue);
		}
	}


	private void OnCollisionEnter2D(Collision2D collision)
	{
		//플레이어와 충돌하면
		if (collision.gameObject.tag == "PLAYER")
		{
			//플레이어 죽음 처리
			CPlayerT.isDead = true;
			//GameManager에게 게임오버를 알림
			_gameManager.ShowGameover(2);
		}
	}
}
