/*
 * Fires a fan of _bulletNum pooled bullets, spread evenly over _renge degrees around a given
 * angle, and plays the shoot sound once per volley.
 */
using UnityEngine;

public class NWayShoot : MonoBehaviour, IShoot
{
    //弾を発射する位置
    private Transform _transform;

    //弾の数
    [SerializeField]
    private int _bulletNum;

    //どのくらいの角度に撃つか
    [SerializeField]
    private float _renge;

    [SerializeField]
    private GameObject _bullet;

    private BulletManager _bulletManager;

    // Start is called before the first frame update
    void Start()
    {
        _transform = GetComponent<Transform>();
        _bulletManager = GameObject.FindWithTag("BulletManager").GetComponent<BulletManager>();
    }

    public void Initialize(int bulletNum, float renge){
        _bulletNum = bulletNum;
        _renge = renge;
    }

    //発射
    public void Shoot(float angle, Vector3 pos){
        AudioManager.Instance.PlaySound(AudioManager.AudioName.Shoot);
        //何度ずつ角度をずらすか
        float addAngle = _renge / _bulletNum;
        // With _bulletNum 0 the loop does not run, so only the sound plays.
        for(int i = 0; i < _bulletNum; i++){
            //弾を発生
            GameObject bullet = _bulletManager.GetObject(_bullet);
            bullet.SetActive(true);
            //弾を発射地点に移動
            bullet.transform.position = pos;

            Bullet b = bullet.GetComponent<Bullet>();
            // Each bullet sits at the centre of its slice: range 30 with 3 bullets gives 10°
            // slices and angles angle − 10, angle and angle + 10.
            float bulletAngle = angle - _renge / 2 + addAngle * (i + 0.5f);
            b.Initialize(true ,b.Speed, 0, bulletAngle * Mathf.Deg2Rad, 0);
            }
    }
    }
