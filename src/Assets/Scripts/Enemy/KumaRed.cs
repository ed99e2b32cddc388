/*
 * Steers an enemy toward the player with a limited turn rate each physics step, and slows it while
 * it turns sharply. Initialize sets the starting heading and a random turn rate. Move keeps _angle
 * and _lastAngle in step, so the angle change per step drives the brake, and then sets the
 * Rigidbody2D velocity along the new heading.
 */
using UnityEngine;

public class KumaRed : Enemy{

    //最小回転角
    [SerializeField]
    private float _minRotateAngle;
    //最大回転角
    [SerializeField]
    private float _maxRotateAngle;
    //前フレームの角度
    private float _lastAngle;

    //出来るだけ早く方向転換する時に必要な角度
    [SerializeField]
    private float _brakeFactor;

    //ブレーキをかける際の速度低下の比率
    [SerializeField]
    private float _baseSpeedRate;

    private void FixedUpdate() {
        Move();
    }
    public override void Initialize(float angle){
        _angle = angle;
        // Turn rate in degrees per second, picked once per spawn from the serialized range; Move
        // scales it by Time.deltaTime.
        _rotateAngle = Random.Range(_minRotateAngle, _maxRotateAngle);
    }

    //即座にプレイヤーの方向に向ける
    private void LookToPlayer(){
        Vector3 direction = _target.transform.position - _transform.position;
        _angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        _lastAngle = _angle;
    }

    protected override void Move()
    {
        if(_target == null) return;

        //プレイヤーを向かせる
        Vector3 direction = _target.transform.position - _transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        Quaternion rotToTarget = Quaternion.Euler(0, 0, angle);
        Quaternion rot = Quaternion.Euler(0, 0, _angle);

        // The heading moves at most _rotateAngle × deltaTime degrees toward the player, e.g. 90 ×
        // 0.02 = 1.8° per step.
        Quaternion nextRot = Quaternion.RotateTowards(rot, rotToTarget, _rotateAngle * Time.deltaTime);

        _angle = nextRot.eulerAngles.z;
        float deltaAngle = Mathf.Abs(_angle - _lastAngle);
        float speedRate = Mathf.Clamp(deltaAngle / _brakeFactor, 0, 1);
        // The speed factor falls from 1 toward 1 − _baseSpeedRate as the turn grows: with
        // _brakeFactor 2, _baseSpeedRate 0.5 and a 1.8° turn, 0.9 gives 1 − 0.45 = 0.55.
        float nextSpeedRate = 1f - _baseSpeedRate * speedRate;

        //回転角を乗算させた方向ベクトル
        Vector3 forward = new Vector3(1, 0, 0);
        forward = nextRot * forward;

        //forwardベクトルの方向に移動する
        float v = Speed * Time.deltaTime * nextSpeedRate;
        _rigidbody.velocity = new Vector2(forward.x * v, forward.y * v);

        _lastAngle = _angle;
    }
    private void OnDrawGizmos() {
        Gizmos.DrawLine(_transform.position, _transform.position + new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad) * 2, Mathf.Sin(_angle * Mathf.Deg2Rad) * 2));
    }
}
