using UnityEngine;
using System.Collections;

public abstract class Wave : MonoBehaviour {
  /// <summary>
  /// Wave発火のトリガー
  /// </summary>
  [SerializeField]  protected int _wavePeriod;
  protected int _nextWaveLevel;//次何上がったら発火か
  [SerializeField]  protected int _insanePeriod;//次のInsaneWave発火のトリガー
  protected int _nextInsaneLevel;
  protected int _insaneCount;
  [SerializeField]protected int _maxInsaneCount;//InsaneWaveの最大（インターバルがここで最小値になる）
  [SerializeField]protected float _minInsaneIntarval;//Insane最小値
  [SerializeField]protected float _startInsaneInterval;//Insane最大値（初期値とも言う）
  [SerializeField]protected float _MaxInsaneDuration;
  protected float _insaneCoefficient;
  /// <summary>
  /// 攻めてくる敵のインターバル（Waveのインターバルじゃないよ)
  /// </summary>
  [SerializeField]  protected float _waveInterval;
    
  /// <summary>
  /// フィーバータイム中に敵どんどん近い間隔で出てきます
  /// </summary>
  [SerializeField]protected float _intarvalDecremental;
    
    
  /// <summary>
  /// 最短
  /// </summary>
  [SerializeField]  protected float _minInterval;
    
  /// <summary>
  /// Wave続いている時間
  /// </summary>
  [SerializeField]  protected float _waveDuration;
    
  /// <summary>
  /// 敵の召喚士（アリクイ）
  /// </summary>
  protected Spawner _spawner;
  protected float _lastWaveTime;
  // Use this for initialization
  protected virtual void Start () {
    _lastWaveTime = Time.time;
    _insaneCount = 0;
    // Integer Random.Range excludes the max, so this is 0 to _wavePeriod-1.
    _nextWaveLevel = Random.Range(0,_wavePeriod);
    // LevelUp fires InsaneWave only when the current level equals this value exactly.
    _nextInsaneLevel = Random.Range (0,_insanePeriod);
    // Computed once here, so later edits to the insane fields do not change it.
    _insaneCoefficient = CalculateInsaneIntarvalCoefficient ();
  }

  /// <summary>
  /// レベルアップを監視
  /// </summary>
  protected virtual void Update()
  {
    if (LevelManager.Instance.IsLevelUp)
    {
      LevelUp();
    }
  }

  /// <summary>
  /// WaveDuration続けるよ（引数で敵指定もできる）
  /// </summary>
  /// <returns>The wave.</returns>
  /// <param name="enemy">Enemy.</param>
  protected IEnumerator StartWave(Spawner.EnemyType enemy = Spawner.EnemyType.None)
  {
    float startTime = Time.time;
    var duration = _waveDuration;
    var interval = _waveInterval;
    // Time is checked before each spawn, so duration 5 with interval 2 spawns at 0, 2 and 4 and
    // ends at 6.
    while (Time.time < startTime + duration)
    {
      if (enemy == Spawner.EnemyType.None)
      {
        // Each spawn runs as its own coroutine, so the interval timing does not wait for it.
        StartCoroutine(_spawner.Spawn(GetEnemyType()));
        yield return new WaitForSeconds(interval);
      }
      else
      {
        StartCoroutine(_spawner.Spawn(enemy));
        yield return new WaitForSeconds(interval);
      }
    }
    yield break;
  }
    
  /// <summary>
  /// 設定した時間続けるよ
  /// </summary>
  /// <returns>The wave.</returns>
  /// <param name="enemy">Enemy.</param>
  protected IEnumerator StartWave(float duration, float interval,Spawner.EnemyType enemy = Spawner.EnemyType.None)
  {
    float startTime = Time.time;
    while (Time.time < startTime + duration)
    {
      if (enemy == Spawner.EnemyType.None)
      {
        StartCoroutine(_spawner.Spawn(GetEnemyType()));
        yield return new WaitForSeconds(interval);
      }
      else
      {
        StartCoroutine(_spawner.Spawn(enemy));
        yield return new WaitForSeconds(interval);
      }
    }
    yield break;
  }

  /// <summary>
  /// 呼びだすクマをランダムに返す
  /// </summary>
  /// <returns>The type.</returns>
  private Spawner.EnemyType GetEnemyType()
  {
    // Integer range gives 0, 1 or 2, so every case below is reachable.
    var num = Random.Range(0, 3);
    var enemy = Spawner.EnemyType.KumaGreen;
    switch (num)
    {
      case (0):
        enemy = Spawner.EnemyType.KumaGreen;
        break;
      case (1):
        enemy = Spawner.EnemyType.KumaRed;
        break;
      case (2):
        enemy = Spawner.EnemyType.KumaBlue;
        break;
    }
    return enemy;
  }

  /// <summary>
  /// レベルが上がったら特定のレベルでInsaneWave
  /// </summary>
  protected virtual void LevelUp()
  {
    if (_nextInsaneLevel == LevelManager.Instance.CurrentLevel)
    {
      InsaneWave();
    }
  }

  /// <summary>
  /// Insaneが何回目か渡せばInterval決めてくれる
  /// </summary>
  /// <returns>The insane intarval.</returns>
  /// <param name="x">The number of times Insane has been </param>
  protected virtual float CalculateInsaneIntarval(int x)
  {
    // With start 3, min 1 and max count 4, the coefficient is -0.125, so x=0 gives 3, x=2 gives
    // 2.5 and x=4 gives 1.
    return _insaneCoefficient * Mathf.Pow(x, 2) + _startInsaneInterval;
  }

  /// <summary>
  /// 何回目か渡せばInsaneWaveの時間出してくれる
  /// </summary>
  /// <returns>The insane duration.</returns>
  /// <param name="x">The number of times Insane has been </param>
  protected virtual float CalculateInsaneDuration(int x)
  {
    return 2f;
  }

  /// <summary>
  /// maxとminの値からpowの係数を出すやつ(pow(x,2)自体の長さは変わんない）
  /// </summary>
  /// <returns>The insane intarval coefficient.</returns>
  protected virtual float CalculateInsaneIntarvalCoefficient()
  {
    // A _maxInsaneCount of zero makes this divide by zero and gives an infinite or NaN
    // coefficient.
    return (_minInsaneIntarval - _startInsaneInterval)/Mathf.Pow(_maxInsaneCount,2);
  }

  /// <summary>
  /// 子が作るInsaneWave
  /// </summary>
  protected abstract void InsaneWave();
}
