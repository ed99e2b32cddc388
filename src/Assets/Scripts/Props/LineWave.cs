/*
 * Drives line-shaped enemy waves. At start it reads corner points from the children of the
 * "Point"-tagged object and builds two four-edge outlines. On each scheduled level-up it starts
 * one of four random patterns; each runs a coroutine that calls LineSpawner.Spawn every
 * _waveInterval for _waveDuration seconds and turns edge length into an enemy count through
 * _enemyNumPerLength. After each wave the interval shrinks toward _minInterval and the density
 * grows toward its maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//直線の敵ウェーブ
public class LineWave : Wave
{
    private LineSpawner _lineSpawner;
    //四角形の角の座標
    private Vector3[] _points;

    //四角形の4辺
    private Line[] _lines;

    private Transform _playerTransform;

    //線分の長さ当たりの敵の数
    [SerializeField]
    private float _enemyNumPerLength;

    [SerializeField]
    private float _maxEnemyNumPerLength;

    private float _enemyNumIncremental;

    private void Awake()
    {
        // The same LineSpawner serves both as the base Wave's _spawner and as the typed reference
        // the patterns call.
        _spawner = _lineSpawner = GetComponentInChildren<LineSpawner>();
        _playerTransform = GameObject.FindWithTag("Player").transform;
    }

    protected override void Start()
    {
        base.Start();
        GameObject pointParent = GameObject.FindWithTag("Point");
        Transform[] pointsTransform = pointParent.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns the parent's own Transform, which CreatePoints
        // skips by reading from index 1.
        _points = new Vector3[pointsTransform.Length - 1];
        _lines = new Line[_points.Length];
        CreatePoints(pointsTransform);
        CreateLine();

        // Spreads the density growth across the waves up to MaxLevel: max 2, base 1, MaxLevel 20
        // and period 5 give 1 / 4 = 0.25 per wave.
        _enemyNumIncremental = (_maxEnemyNumPerLength - _enemyNumPerLength) / (LevelManager.Instance.MaxLevel / _wavePeriod);
        Debug.Log(_enemyNumIncremental);
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void LevelUp(){
        base.LevelUp();
        if(_nextWaveLevel == LevelManager.Instance.CurrentLevel){
            _nextWaveLevel += _wavePeriod;
            StartWave();
            // The wave just started has already captured the old interval, so the new value
            // applies from the next wave on.
            _waveInterval -= _intarvalDecremental;
            _enemyNumPerLength += _enemyNumIncremental;
            if(_waveInterval < _minInterval) _waveInterval = _minInterval;
            if(_enemyNumPerLength > _maxEnemyNumPerLength) _enemyNumPerLength = _maxEnemyNumPerLength;
        }
    }

    //どのウェーブを開始するかをランダムで決める
    private void StartWave(){
        int rnd = Random.Range(0, 4);
        switch(rnd){
            case 0:
                SpawnSquare();
                break;
            case 1:
                SpawnParallel();
                break;
            case 2:
                RandomLine();
                break;
            case 3:
                EnclosePlayer();
                break;
            default:
                break;
        }
    }

    //四角形に敵を並べる
    private void SpawnSquare(){
        for(int i = 0; i < 4; i++){
            int num = (int)(_lines[i].Magnitude * _enemyNumPerLength);
            Line line = _lines[i];
            // Each edge gets its count from its own length, e.g. length 10 at density 0.5 gives 5.
            StartCoroutine(StartWave(line.Start, line.Last, num));
        }
    }

    //ひし型に敵を並べる
    private void SpawnDiamond(){
        int num = (int)(_lines[4].Magnitude * _enemyNumPerLength);
        for(int i = 4; i < 8; i++){
            Line line = _lines[i];
            StartCoroutine(StartWave(line.Start, line.Last, num));
        }
    }

    //対角線に敵を並べる
    private void SpawnParallel(){
        int rnd = Random.Range(0,2);
        // rnd 0 pairs edges 0 and 2, and rnd 1 pairs edges 1 and 3, which are opposite sides of
        // the first outline; both edges use the first edge's count.
        int num = (int)(_lines[rnd].Magnitude * _enemyNumPerLength);
        for(int i = 0; i < 2; i++){
            Line line = _lines[rnd + i * 2];
            StartCoroutine(StartWave(line.Start, line.Last, num));
        }
    }

    //線の始点と終点から線上に特定の時間間隔で敵を生成する
    //num:間に生成する敵の数
    private IEnumerator StartWave(Vector3 start, Vector3 last, int num){
        float startTime = Time.time;
        float duration = _waveDuration;
        float interval = _waveInterval;
        bool odd =false;
        while(Time.time < startTime + duration){
            // Alternating the flag offsets each row by half a step from the one before, so the
            // rows interleave instead of stacking.
            odd = !odd;
            _lineSpawner.Spawn(start, last, num, odd);
            yield return new WaitForSeconds(interval);
        }
    }

    //ランダムで選択した線分に敵を並べる
    private void RandomLine(){
        int rnd = Random.Range(0, _lines.Length);
        int num = (int)(_lines[rnd].Magnitude * _enemyNumPerLength);
        StartCoroutine(StartWave(_lines[rnd].Start, _lines[rnd].Last, num));
    }

    protected override void InsaneWave(){
        
    }

    private void CreatePoints(Transform[] transforms){
        for(int i = 0; i < transforms.Length - 1; i++){
            _points[i] = transforms[i + 1].position;
            Debug.Log(_points[i]);
        }
    }

    //四角形の辺のデータを作成する
    private void CreateLine(){
        for(int i = 0; i < 4; i++){
            // Edge i runs from point i to point (i + 1) mod 4, so edge 3 closes the first outline
            // back to point 0 and edge 7 closes the second back to point 4; this needs at least
            // eight points.
            _lines[i] = new Line(_points[i], _points[(i + 1) % 4]);
            _lines[i + 4] = new Line(_points[i + 4], _points[(i + 1) % 4 + 4]);
        }
    }

    //自機の周りを囲む
    private void EnclosePlayer(){
        StartCoroutine(EnclosePlayer(4, 5.0f));
    }

    private IEnumerator EnclosePlayer(int edges, float length){
        float startTime = Time.time;
        float duration = _waveDuration;
        float interval = _waveInterval;

        Vector3[] points = new Vector3[edges];

        float rotateAngle = Mathf.PI * 2 / edges;
        // The polygon starts at a random rotation, turns 40° on every tick and is re-centred on
        // the player's current position each time.
        float startAngle = Random.Range(0, Mathf.PI *2);
        float angularSpeed = Mathf.Deg2Rad * 40;

        while(startTime + duration > Time.time){
            startAngle += angularSpeed;
            for(int i = 0; i < edges; i++){
                float angle = startAngle - rotateAngle * i;
                points[i] = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
                points[i] = points[i] * length + _playerTransform.position;
            }
            // The count uses the vertex radius rather than the edge length and reads the current
            // density on each tick, e.g. 5 × 0.8 = 4 per edge.
            int enemyNum = (int)(length * _enemyNumPerLength);
            for(int i = 0; i < edges; i++){
                _lineSpawner.Spawn(points[i], points[(i + 1) % edges], enemyNum);
            }
            yield return new WaitForSeconds(interval);
        }
    }
}
