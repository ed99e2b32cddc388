/*
 * Controls the player character. Each frame it turns toward the mouse and shows the one of five
 * direction sprites that matches the aim, mirroring the body for left-facing sectors. Each physics
 * step it sets velocity from the movement axes, and after movement it makes the main camera follow
 * within a clamped box. Touching an object tagged Enemy or Panda, unless muteki is set, marks it
 * dead, spawns an explosion and deactivates it.
 */
using UnityEngine;

public class ShookoControler : MonoBehaviour
{
    //正面を向いているゲームオブジェクト
    [SerializeField]
    private GameObject _shookoUp;
    //下を向いているゲームオブジェクト
    [SerializeField]
    private GameObject _shookoDown;
    //右上を向いたゲームオブジェクト
    [SerializeField]
    private GameObject _shookoUpRight;
    //右したを向いたゲームオブジェクト
    [SerializeField]
    private GameObject _shookoDownRight;
    //右を向いたゲームオブジェクト
    [SerializeField]
    private GameObject _shookoRight;

    //秋子の速さ
    [SerializeField]
    private float _speed;

    //秋子のトランスフォーム
    private Transform _transform;

    //秋子のRigidbody
    private Rigidbody2D _rigidbody;

    //右を向いているかどうか
    private bool _isRight;

    //マウスのポジション
    private Vector3 _mousePos;

    //秋子の向き(度数法)
    private float _angle;

    /// <summary>
    /// Aim angle in degrees, in [0, 360), measured counter-clockwise from +x; ShookoShoot reads it
    /// to aim.
    /// </summary>
    public float Angle {
        get{
            return _angle;
        }
    }

    public bool IsDead {
        get;
        private set;
    }

    public float gizomRadius;

    public bool muteki;

    [SerializeField]
    private GameObject _explosion;

    //カメラが止まるXの最高値
    [SerializeField]
    private float _cameraOffsetX;

    //カメラが止まるYの最高値
    [SerializeField]
    private float _cameraOffsetY;

    // Start is called before the first frame update
    void Start()
    {
        _isRight = true;
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody2D>();
        // Turning once here shows the right sprite before the first Update.
        Turn();
        IsDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While the game is paused, the aim and the sprite stay frozen.
        if(Pause.Instance.IsPaused) return;

        Turn();
    }

    //マウスの位置を見て向きを回転
    private void Turn(){
        _mousePos = Input.mousePosition;
        _mousePos = Camera.main.ScreenToWorldPoint(_mousePos);
        _mousePos.z = 0;

        Vector3 direction = _mousePos - _transform.position;
        direction.Normalize();

       
        // Atan2 gives (−π, π]; adding π and then 180° is a full 360° shift, so %= 360 leaves the
        // usual angle in [0, 360): mouse straight up, π/2, becomes 3π/2 = 270°, then 450 % 360 =
        // 90.
        _angle = Mathf.Atan2(direction.y, direction.x) + Mathf.PI;
        _angle = _angle * Mathf.Rad2Deg + 180;
        _angle %= 360;
        ShookoTurn();
    }

    //SS用
    private void Print(){
        if(Input.GetKeyDown(KeyCode.Mouse2)){
            Application.CaptureScreenshot("Screen.png");
        }
    }

    //敵と当たったらゲームオーバー
    private void OnCollisionEnter2D(Collision2D collision) {
        if(muteki) return;
        if(collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Panda"){
            IsDead = true;
            Instantiate(_explosion, _transform.position, Quaternion.identity);
            // Deactivating the object also stops its Update, FixedUpdate and LateUpdate.
            this.gameObject.SetActive(false);
        }
        
    }

    private void OnDrawGizmos() {
        Gizmos.DrawSphere(_mousePos, gizomRadius);
    }

    //秋子の移動
    private void Move(){
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        Vector2 v = new Vector2(x * _speed, y * _speed);
        // Clamping keeps diagonal input no faster than _speed, e.g. (1,1) × 5 = (5,5) shrinks to
        // length 5.
        v = Vector2.ClampMagnitude(v, _speed);
        v.x *= Time.deltaTime;
        v.y *= Time.deltaTime;
        _rigidbody.velocity = v;
    }

    //物理演算処理後に実行
    private void FixedUpdate() {
        Move();
    }

    //移動し終わった後の処理
    private void LateUpdate() {
        //秋子の移動に合わせてカメラを移動
        float x = Mathf.Clamp(_transform.position.x, -_cameraOffsetX, _cameraOffsetX);
        // The camera tracks the player but stops at ±_cameraOffsetX and ±_cameraOffsetY, and keeps
        // its own z.
        float y = Mathf.Clamp(_transform.position.y, -_cameraOffsetY, _cameraOffsetY);
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = new Vector3(x, y, cameraTransform.position.z);
    }

    /// <summary>
    /// Hides all five sprites so the caller can enable exactly one.
    /// </summary>
    private void ShookoDirectionReset(){
        _shookoUp.SetActive(false);
        _shookoDown.SetActive(false);
        _shookoRight.SetActive(false);
        _shookoDownRight.SetActive(false);
        _shookoUpRight.SetActive(false);
    }

    //秋子の回転
    private void ShookoTurn(){
        float merginAngle = 22.5f;

        // There are eight 45° sectors, each centred on a multiple of 45° and spanning ±22.5°; this
        // first one wraps across 0°, so 350° and 10° both pick the right sprite.
        if(360 - merginAngle <= _angle || _angle < merginAngle){
            ShookoDirectionReset();
            _shookoRight.SetActive(true);
            _isRight = true;

        }else if(45 - merginAngle <= _angle && _angle < 45 + merginAngle){
            ShookoDirectionReset();
            _shookoUpRight.SetActive(true);
            _isRight = true;

        }else if(90 - merginAngle <= _angle && _angle < 90 + merginAngle){
            ShookoDirectionReset();
            _shookoUp.SetActive(true);
            _isRight = true;

        }else if(135 - merginAngle <= _angle && _angle < 135 + merginAngle){
            // Left-hand sectors reuse the right-facing sprites with _isRight false, so the flip
            // below mirrors them: 135° shows the up-right sprite as up-left.
            ShookoDirectionReset();
            _shookoUpRight.SetActive(true);
            _isRight = false;

        }else if(180 - merginAngle <= _angle && _angle < 180 + merginAngle){
            ShookoDirectionReset();
            _shookoRight.SetActive(true);
            _isRight = false;

        }else if(225 - merginAngle <= _angle && _angle < 225 + merginAngle){
            ShookoDirectionReset();
            _shookoDownRight.SetActive(true);
            _isRight = false;
        
        }else if(270 - merginAngle <= _angle && _angle < 270 + merginAngle){
            ShookoDirectionReset();
            _shookoDown.SetActive(true);
            _isRight = true;

        }else if(315 - merginAngle <= _angle && _angle < 315 + merginAngle){
            ShookoDirectionReset();
            _shookoDownRight.SetActive(true);
            _isRight = true;

        }

        // A negative x scale mirrors the whole body, sprites included.
        if(_isRight) _transform.localScale = new Vector3(1, 1, 1);
        else _transform.localScale = new Vector3(-1, 1, 1);

        

    }
}
