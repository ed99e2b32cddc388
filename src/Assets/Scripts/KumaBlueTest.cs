/*
 * Turns a left-mouse drag into a spawn: the press and release positions, converted to world space
 * with z set to zero, go with enemyNum to the LineSpawner fetched from this GameObject in Start.
 */
using UnityEngine;

public class KumaBlueTest : MonoBehaviour {

  public GameObject kumaBlue;
  public int enemyNum;
  private LineSpawner spawner;
  private Vector3 _startMousePos;
  private Vector3 _lastMousePos;
    
  void Start () {
    Debug.Log("start");
    spawner = GetComponent<LineSpawner>();
  }
	
  // Update is called once per frame
  void Update () {
    if (Input.GetKeyDown(KeyCode.Mouse0)){
      _startMousePos = GetMousePos();
    }
    if (Input.GetKeyUp(KeyCode.Mouse0)){
      _lastMousePos = GetMousePos();
      spawner.Spawn(_startMousePos, _lastMousePos, enemyNum);
    }
  }

  private static Vector3 GetMousePos()
  {
    Vector3 pos = Input.mousePosition;
    pos = Camera.main.ScreenToWorldPoint(pos);
    pos.z = 0f;//青クマがバグんない位置に
    return pos;
  }

}
