/*
 * Base spawner that takes an enemy of a chosen type from EnemyManager, gives it a random heading
 * within a configured arc, and reveals it after a birth effect and a delay. Subclasses override
 * Activate to move the enemy, or Initialize to set its heading and position. Spawn runs as a
 * coroutine so the delay does not block the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//スポーナーのクラス
public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Each value's ordinal indexes _enemys, so that array has to list its prefabs in this same
    /// order.
    /// </summary>
    public enum EnemyType
    {
        KumaGreen,
        KumaRed,
        KumaBlue,
        None,
    }

    //どの敵を生成するか
    [SerializeField]
    protected EnemyType _currentEnemy;

    //現在の敵
    public EnemyType CurrentEnemy{
        get{
            return _currentEnemy;
        }
    }

    //スポーナーのトランスフォーム
    protected Transform _transform;

    //敵を格納するList
    [SerializeField]
    private GameObject[] _enemys;

    //最後に生成したフレーム
    protected float _lastSpawnTime;

    //生成場所となるスポナーの回転角
    [SerializeField]
    protected float _spawnAngle;

    //生成範囲となる角度
    [SerializeField]
    protected float _spawnRange;

    //生成時のエフェクト
    [SerializeField]
    protected GameObject _birthEffect;

    //エフェクトが終了してから実体化するまでの時間(秒)
    [SerializeField]
    private float _birthDelayTime;

    // Start is called before the first frame update
    public virtual void Start()
    {
        _transform = GetComponent<Transform>();
        _lastSpawnTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {   
    }

    //敵の生成
    public virtual IEnumerator Spawn(EnemyType enemy){
        GameObject g = Activate(enemy);
        // An object that comes back null or already inactive is dropped without any effect or
        // sound.
        if(g == null || !g.activeSelf){
            yield break;
        }
        Instantiate(_birthEffect, g.transform.position, Quaternion.identity);
        AudioManager.Instance.PlaySound(AudioManager.AudioName.Appear);
        // The enemy stays hidden for _birthDelayTime seconds while the effect plays, then
        // reappears at the same place.
        g.SetActive(false);
        yield return new WaitForSeconds(_birthDelayTime);
        g.SetActive(true);
        
    }

    protected virtual GameObject Activate(EnemyType enemyType){
        Enemy enemy = null;
        GameObject go = GetEnemy(enemyType);
        //goがnullならばリターン
        if(go == null)return null;
        switch(enemyType){
            case EnemyType.KumaGreen:
                enemy = go.GetComponent<KumaGreen>();
                break;
            case EnemyType.KumaRed:
                enemy = go.GetComponent<KumaRed>();
                break;
            case EnemyType.KumaBlue:
                enemy = go.GetComponent<KumaBlue>();
                break;
            // A type without a case leaves enemy null, which Initialize ignores.
            default:
                Debug.Log("undefined");
                break;
        }
        Initialize(enemy);
        return go;
    }

    //EnemyManagerから指定した敵を取得する
    private GameObject GetEnemy(EnemyType enemyType){
        return EnemyManager.Instance.GetObject(_enemys[(int)enemyType]);
    }

    //生成する敵に必要な情報を入力する
    protected virtual void Initialize(Enemy enemy){
        
        if(enemy){
            float halfRange = _spawnRange / 2; 
            // _spawnAngle 90 with _spawnRange 60 gives a heading between 60° and 120°.
            float angle = Random.Range(_spawnAngle - halfRange, _spawnAngle + halfRange);
            enemy.Initialize(angle);
        }
        
    }
}
