/*
 * Spawns enemies at random points in an 18 × 12 area centred on the origin, keeping each at least
 * one unit from the player's x position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSpawner : Spawner
{
    //プレイヤーのトランスフォーム
    private Transform _player;

    //スポーン範囲の横幅
    private float _width = 18f;

    //スポーン可能範囲の高さ
    private float _hight = 12f;

    private void Awake()
    {
        _player = GameObject.FindWithTag("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    private void Update(){
       
    }

    //親クラスと同じ
    public override IEnumerator Spawn(EnemyType enemy)
    {
        return base.Spawn(enemy);
    }

    //親クラスのActivateを呼び出し、その後ランダムな位置へ敵を移動する
    protected override GameObject Activate(EnemyType enemyType)
    {
        GameObject enemy = base.Activate(enemyType);
        if(enemy == null){
           return null;
        }
        
        float xPos = Random.Range(-_width * 0.5f, _width * 0.5f);
        float yPos = Random.Range(-_hight * 0.5f, _hight * 0.5f);

        //プレイヤーとのX座標の差
        float xDiff = xPos - _player.position.x;

        //沸いた座標がプレイヤーのX座標に近い場合更に離す
        if(Mathf.Abs(xDiff) < 1f){
            // Player x 2 and xPos 2.4 give xDiff 0.4, so xPos becomes 3.4; a difference of exactly
            // 0 pushes left.
            if(xDiff <= 0) xPos -= 1;
            else xPos += 1;
        }

        // Moving the enemy here, before Spawner.Spawn reads its position, makes the birth effect
        // appear at the new spot.
        enemy.transform.position = new Vector3(xPos, yPos, 0f);
        return enemy;
    }
}
