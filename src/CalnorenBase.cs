/*
 * Helper routines for moving, scaling, rotating and creating objects, switching tk2d sprites,
 * loading scenes and managing pools of inactive objects. The tweening methods run their coroutines
 * on this component, so they stop if this component's game object is deactivated. AddDataList
 * fills a pool with inactive copies, and the two list methods at the end hand out the first entry
 * that is not active in the hierarchy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CalnorenBase : MonoBehaviour {
	
	//move
	public void MoveVector(GameObject _gameObject, Vector3 _direction, int speed) {
		// Moves along the object's own axes, and multiplying by Time.deltaTime makes speed units
		// per second.
		_gameObject.transform.Translate(_direction * Time.deltaTime * speed);
	}

	//move
	public void MoveCoordinatesPosition(GameObject _gameObject, float _distanceX, float _distanceY) {
		//position-local position
		Vector3 target = _gameObject.transform.position;
		target.x = target.x + _distanceX;
		target.y = target.y + _distanceY;
		_gameObject.transform.position = target;
	}

	//move
	public void MoveCoordinatesLocalPosition(GameObject _gameObject, float _distanceX, float _distanceY) {
		//position-local position
		Vector3 target = _gameObject.transform.localPosition;
		target.x = target.x + _distanceX;
		target.y = target.y + _distanceY;
		_gameObject.transform.localPosition = target;
	}

	//move clamp
	public void MoveCoordinatesLocalPositionClamp(GameObject _gameObject, float _distanceX, float _distanceY, float maxX, float maxY, float minX, float minY) {
		//position-local position
		Vector3 target = _gameObject.transform.localPosition;
		target.x = target.x + _distanceX;
		target.y = target.y + _distanceY;
		// Clamping comes after the offset is added, so a local x of 4 plus 3 with maxX 5 lands on
		// 5.
		_gameObject.transform.localPosition = new Vector3(Mathf.Clamp(target.x, minX, maxX), Mathf.Clamp(target.y, minY, maxY), target.z);
	}

	public void MoveTwoPointPosition (GameObject _gameObject, Vector3 target, float time) {
		StartCoroutine (MoveObjectPosition(_gameObject.transform, _gameObject.transform.position, target, time));
	}

	public void MoveTwoPointLocalPosition (GameObject _gameObject, Vector3 target, float time) {
		StartCoroutine (MoveObjectLocalposition(_gameObject.transform, _gameObject.transform.localPosition, target, time));
	}

	IEnumerator MoveObjectPosition (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		// i is progress from 0 to 1. With time 2, rate is 0.5, so at 60 frames per second i
		// reaches 1 after about 120 frames. Lerp clamps t, so a last step past 1 still ends
		// exactly on endPos.
		float rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	IEnumerator MoveObjectLocalposition (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		Debug.Log ("a");
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
	
	public void MoveRigidbody() {
	}

	//scale
	public void ChangeScale(Vector3 formScale, Vector3 toScale, float time) {
		StartCoroutine(ScaleOut(formScale, toScale, time));
	}

	IEnumerator ScaleOut (Vector3 formScale, Vector3 toScale, float time) {
		float currentTime = 0.0f;
		do {
			// Each frame lerps from the current scale, not the start, by the elapsed fraction, so
			// the change eases out. Once currentTime reaches time, Lerp returns toScale and the
			// loop ends. This scales this component's own transform.
			transform.localScale = Vector3.Lerp(transform.localScale, toScale, currentTime/time);
			currentTime += Time.deltaTime;
			yield return null;
		} while(transform.localScale != toScale);
	}

	//create gameObjet
	public GameObject createGameobject(bool _parent, Vector3 _position, Vector3 _scale, GameObject _gameObject, GameObject _objParent) {
		GameObject gameObj = Instantiate(_gameObject) as GameObject;
		if(_parent) {
			// The parent is set first, so the position and scale below are relative to it.
			gameObj.transform.parent = _objParent.transform;
		}
		gameObj.transform.localPosition = _position;
		gameObj.transform.localScale = _scale;
		return gameObj;
	}

	//rotate
	public void Rotate(float angle) {
		transform.Rotate(Vector3.forward * Time.deltaTime * angle);
	}

	//rotate following touch
	public void RotateFollowing (GameObject _gameobject, Vector3 _touchPosition) {
		// The direction is measured from this component's position but applied to _gameobject. A
		// touch straight above gives Atan2(1, 0) = 90, and minus 90 is 0, so there is no rotation.
		Vector3 dir = _touchPosition - transform.position;
		// The -90 makes the object's up axis face the touch instead of its right axis.
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
		_gameobject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	//set sprite
	public void setSpriteObject (tk2dSprite _tk2dObject, int idSprite) {//id_name
		_tk2dObject.spriteId = idSprite;
	}

	public void callScene (string _nameScene) {
		Application.LoadLevel(_nameScene);
	}

	//size resolution
	public Vector2 ratioScreen () {
		// A 1920 by 1080 screen against the 1136 by 640 layout gives about (1.69, 1.69).
		return new Vector2 (Screen.width / 1136.0f, Screen.height / 640.0f);
	}

	//create list object
	public void AddDataList (int coutList, List<GameObject> _list, GameObject _object, GameObject _parent) {
		for(int i=0;i <coutList;i++) {
			GameObject _go = Instantiate(_object) as GameObject;
			_go.transform.parent = _parent.transform;
			_go.transform.localPosition = Vector3.zero;
			_go.transform.localScale = new Vector3(1, 1, 1);
			_list.Add(_go);
			_go.SetActive (false);
		}
	}

	//create list object and get (tk2dSprite) component gameobject
	public void AddDataListTk2dSprite (int coutList, List<tk2dSprite> _list, List<GameObject> _object) {
		for(int i=0;i <coutList;i++) {
			// coutList must not exceed _object.Count, and an entry without a tk2dSprite adds null.
			tk2dSprite _tk2d = _object[i].GetComponent <tk2dSprite>();
			_list.Add(_tk2d);
		}
	}

	//active object in list
	public void setActiveGameObjectInList(List<GameObject> listObj) {
		for (int i = 0; i < listObj.Count; i++) {
			// An object under an inactive parent counts as free, and only the first free entry is
			// activated.
			if(!listObj[i].activeInHierarchy) {
				listObj[i].SetActive (true);
				break;
			}
		}
	}

	//get index gameobject active in list
	public int getActiveGameObjectInList(List<GameObject> listObj) {
		int index = 0;
		for (int i = 0; i < listObj.Count; i++) {
			if(!listObj[i].activeInHierarchy) {
				listObj[i].SetActive (true);
				index = i;
				break;
			}
		}
		// Returns 0 both when entry 0 was activated and when no entry was free.
		return index;
	}
}
