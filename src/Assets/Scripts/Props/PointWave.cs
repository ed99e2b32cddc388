/*
 * Runs waves through a child SpawnerPoint. Each scheduled level-up starts a wave of a randomly
 * chosen enemy type and then shortens the wave interval, never below _minInterval. InsaneWave
 * starts a variant whose duration and interval come from _insaneCount.
 */
using UnityEngine;

//スポーン位置を指定するタイプのスポナー
public class PointWave : Wave
{
    private void Awake()
    {
        _spawner = GetComponentInChildren<SpawnerPoint>();
        Debug.Log(_spawner);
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
            StartRandamWave();
            _waveInterval -= _intarvalDecremental;
            Debug.Log(_waveInterval);
            if(_waveInterval < _minInterval) _waveInterval = _minInterval;
        }
    }
        
    //ランダムで選択した敵の波形を開始
    private void StartRandamWave(bool isInsane = false){

        // Random.Range over ints excludes 3, so the three cases are equally likely; case 2 passes
        // None.
        int rnd = Random.Range(0,3);

        Spawner.EnemyType enemy = Spawner.EnemyType.None;
        switch(rnd){
            case 0:
                enemy = Spawner.EnemyType.KumaGreen;
                break;
            case 1:
                enemy = Spawner.EnemyType.KumaRed;
                break;
            case 2:
                enemy = Spawner.EnemyType.None;
                break;
        }

        if(isInsane){
            float duration = CalculateInsaneDuration(_insaneCount);
            float intarval = CalculateInsaneIntarval(_insaneCount);
            Debug.Log(intarval);
            StartCoroutine(StartWave(duration, intarval, enemy));
            // The count stops at _maxInsaneCount; with a maximum of 3 it goes 0, 1, 2, 3 and then
            // stays at 3.
            if(_maxInsaneCount > _insaneCount) _insaneCount++;
        }else{
            StartCoroutine(StartWave(enemy));
        }

    }

    protected override void InsaneWave(){
        StartRandamWave(true);
        _nextInsaneLevel += _insanePeriod;
    }
}
