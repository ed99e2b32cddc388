/*
 * Pools GameObjects on a stack. GetObject reuses the object released most recently, or
 * instantiates the prefab when the stack is empty; KillObject moves an object to the origin,
 * deactivates it and pushes it back for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//ステージやマネージャーで管理するオブジェクトはこれを継承すること
public class ObjectManager : MonoBehaviour
{
    //管理するStack
    protected Stack<GameObject> _stack;

    [SerializeField]
    //実装開始前にあらかじめ生成しておく個数
    protected int _startNum;

    private void Awake(){
        _stack = new Stack<GameObject>();
    }

    //Stackに何もデータがない場合新しく作る、あれば取りだしてくる(Spawner用)
    //生成用のPrefabを入れてください
    public GameObject GetObject(GameObject prefab){
        GameObject go;
        // The prefab matters only when the stack is empty; a reused object is whatever was pushed
        // last, whichever prefab it came from.
        if(_stack.Count > 0){
            go = _stack.Pop();
            go.SetActive(true);
        }
        else{
            go = Instantiate(prefab);
            // Keeps the prefab's name instead of the "(Clone)" suffix Unity appends.
            go.name = prefab.name;
        }
        return go;
    }

    //↑のoverload 生成場所を入力できる
    public GameObject GetObject(GameObject prefab, Vector3 position){
        GameObject go = GetObject(prefab);
        go.transform.position = position;
        return go;
    }


    //Stackにデータを入れ、次Getされたときに再利用されるようにする(Killer用)
    public void KillObject(GameObject go){
        go.transform.position = new Vector3(0f, 0f, 0f);
        go.SetActive(false);
        _stack.Push(go);
    }

}
