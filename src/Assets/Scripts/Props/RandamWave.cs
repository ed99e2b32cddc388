/*
 * Runs timed waves through a child RandomSpawner. Each scheduled level-up starts a wave and
 * shortens the interval toward _minInterval. InsaneWave starts a wave whose interval and duration
 * are derived from _insaneCount.
 */
using UnityEngine;

//時間ごとに出現間隔と種類がランダムに決められるWaveクラス
public class RandamWave : Wave
{
    //種類もランダムに決定されるかどうか
    [SerializeField]
    private bool _isRandamEnemy;

    private void Awake()
    {
        _spawner = GetComponentInChildren<RandomSpawner>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void LevelUp(){
        base.LevelUp();
        if(_nextWaveLevel == LevelManager.Instance.CurrentLevel){
            _nextWaveLevel += _wavePeriod;
            StartWave();
            _waveInterval -= _intarvalDecremental;
            if(_waveInterval < _minInterval) _waveInterval = _minInterval;
        }
    }

    //ウェーブを開始する
    private void StartWave(){
        if(_isRandamEnemy){
            // None is passed when the enemy type should vary; otherwise the spawner's serialized
            // enemy type is used.
            StartCoroutine(StartWave(Spawner.EnemyType.None));
        }else{
            StartCoroutine(StartWave(_spawner.CurrentEnemy));
        }
    }

    //InsaneWave時の処理
    protected override void InsaneWave(){
        // Both values are computed before the count is raised, so the first insane wave uses count
        // 0.
        float intarval = CalculateInsaneIntarval(_insaneCount);
        float duration = CalculateInsaneDuration(_insaneCount);

        if(_isRandamEnemy){
            StartCoroutine(StartWave(duration ,intarval, Spawner.EnemyType.None));
        }else{
            StartCoroutine(StartWave(duration, intarval, _spawner.CurrentEnemy));
        }
        if(_insaneCount < _maxInsaneCount) _insaneCount++;
        Debug.Log("insanecount" + _insaneCount);
        _nextInsaneLevel += _insanePeriod;
    }
}
