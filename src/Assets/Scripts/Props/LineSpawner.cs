/*
 * Places a row of enemies evenly along a segment, heading perpendicular to it, and hands any that
 * land outside the play area back to EnemyManager.
 */
using UnityEngine;

public class LineSpawner : Spawner{

    //線に垂直な方向
    private float _angle;
    //生成するポジション
    private Vector3 _position;

    // Update is called once per frame
    private void Update()
    {
        
    }

    //線の始点と終点を元にスポーン
    //num:間に生成する個数
    public void Spawn(Vector3 start, Vector3 last, int num, bool isOdd = true){
        if(num <= 0) return;

        _angle = GetPerpendicular(start,last);

        // num enemies split the segment into num + 1 equal steps: start (0,0), last (4,0) and num
        // 3 give x = 1, 2, 3, or 0.5, 1.5, 2.5 when isOdd shifts the row back half a step.
        Vector3 addPos = (last - start) / (num + 1);

        //生成開始ポジションをずらす
        if(isOdd){
            start -= addPos / 2;
        }

        for(int i = 1; i <= num; i++){
            _position = start + addPos * i;
            // StartCoroutine runs Spawn up to its first yield at once, so Initialize reads this
            // iteration's _position before the loop overwrites it.
            StartCoroutine(Spawn(_currentEnemy));
        }
    }

    //与えられた2点間から垂直方向のベクトルを返す
    private float GetPerpendicular(Vector3 start, Vector3 last){
        Vector3 direction = last - start;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        angle -= 90;
        return angle;
    }

    //生成する敵の情報を入力する
    protected override void Initialize(Enemy enemy){
        enemy.Initialize(_angle);
        enemy.transform.position = _position;
        CheckRange(enemy.transform);
    }

    //生成した敵が範囲外ならしょうす
    private void CheckRange(Transform transform){
        if(Mathf.Abs(transform.position.x) > 10f || Mathf.Abs(transform.position.y) > 7f){
            EnemyManager.Instance.KillObject(transform.gameObject);
        }
    }
}
