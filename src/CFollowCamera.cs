/*
 * The rounds' camera, as CFollowCameraT is the tutorial's. It eases toward the player plus an
 * offset on each physics step and zooms out from size 5 to 7 while the player aims
 * (_cameraIsPressed, set by CPlayer). A player that falls into it ends the run with game-over
 * code 2.
 */
using UnityEngine;

public class CFollowCamera : MonoBehaviour
{
	public CGameManager _gameManager;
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

	void FixedUpdate()
	{
		if (_targetPlayer)
		{
			Vector3 tempPos = new Vector3(_targetPlayer.position.x, _targetPlayer.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, tempPos + _offset, _smoothValue);
		}
		if (_cameraIsPressed && _camera.orthographicSize <= 7f)
		{
			_camera.orthographicSize = Mathf.Lerp(_camera.orthographicSize, 7f, _sizeSmoothValue);
		}
		else if (!_cameraIsPressed && _camera.orthographicSize >= 5f)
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
			CPlayer.isDead = true;
			//GameManager에게 게임오버를 알림
			_gameManager.ShowGameover(2);
		}
	}
}
