/*
 * Fires the weapon while Fire1 is held, at most once per _shootInterval seconds, from a muzzle
 * point _muzzleDistance along the player's aim angle. It also keeps a static IsShooting flag that
 * stays true until _canVacuumTime seconds after the button was last held.
 */
using UnityEngine;

public class ShookoShoot : MonoBehaviour
{
    /// <summary>
    /// Static, so every reader sees one shared value, whichever instance set it.
    /// </summary>
    public static bool IsShooting{
        get;
        private set;
    }

    //秋子の向いている角度
    private float _angle;

    //発射する弾
    [SerializeField]
    private GameObject _bullet;

    //弾を発射する場所の距離
    [SerializeField]
    private float _muzzleDistance;

    //秋子のトランスフォーム
    private Transform _transform;

    //使用する武器
    [SerializeField]
    private GameObject _weapon;
    private IShoot _shoot;

    //このフレーム数ごとに弾を発射
    [SerializeField]
    private float _shootInterval;

    //発射したフレーム数
    private float _lastShootedTime;

    //ばずか用の弾
    [SerializeField]
    private GameObject _bazuka;

    //ショットキーが押されたトキ
    private float _shootStartTime;

    //何秒後に吸い込みボタンが押せるか
    [SerializeField]
    private float _canVacuumTime;
    // Start is called before the first frame update
    void Start()
    {
        _transform = GetComponent<Transform>();
        // The weapon object has to carry an NWayShoot component, which is then used through the
        // IShoot interface.
        _shoot = _weapon.GetComponent<NWayShoot>();
        _lastShootedTime = Time.time;
        IsShooting = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Pause.Instance.IsPaused) return;

        //弾を発射
        if(Input.GetButton("Fire1")){
            // Refreshed on every frame the button is held, so the grace period after release
            // counts from the last such frame.
            _shootStartTime = Time.time;
            IsShooting = true;
            if(Time.time > _lastShootedTime + _shootInterval){
                Vector3 pos = Aiming();
                _shoot.Shoot(_angle, _transform.position + pos);
                _lastShootedTime = Time.time;
            }
        }else{
            // With _canVacuumTime 0.5 and a release at t = 3, IsShooting stays true until just
            // after t = 3.5.
            if(_shootStartTime + _canVacuumTime < Time.time) IsShooting = false;
        }
        
    }


    //射撃する方向を決める
    private Vector3 Aiming(){
        Vector3 direction = new Vector3(1, 0, 0) * _muzzleDistance;
        _angle = GetComponent<ShookoControler>().Angle;
        Quaternion rot = Quaternion.Euler(0, 0, _angle);
        // Rotates (muzzleDistance, 0, 0) by the aim angle from ShookoControler, and keeps the
        // result in _v for the gizmo.
        direction = rot * direction;
        _v = direction;
        return direction;
    }

    //プロトタイプとなったシステム
    private void Buzuka(){
        Vector3 direction = Aiming();
        GameObject bazuka = Instantiate(_bazuka);
        bazuka.transform.position = _transform.position + direction;
        Bazuka b = bazuka.GetComponent<Bazuka>();
        b.Initialize(true, b.Speed, 0, _angle * Mathf.Deg2Rad, 0);
    }

    public Vector3 _v;
    
    //Gizomsのレンダー用
    private void OnDrawGizmos() {
        if(!_transform)return;
        Gizmos.DrawLine(_transform.position, _transform.position + _v);
    }
}
