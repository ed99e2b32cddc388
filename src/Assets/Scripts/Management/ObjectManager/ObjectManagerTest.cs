using UnityEngine;

public class ObjectManagerTest : MonoBehaviour
{
    [SerializeField]
    private GameObject _prefab;
    private BulletManager _bulletManager;
    // Start is called before the first frame update
    void Start()
    {
        _bulletManager = GetComponent<BulletManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame the button is held, so one bullet comes out per frame.
        if(Input.GetKey(KeyCode.Mouse0)){
            GameObject g = _bulletManager.GetObject(_prefab);
            Vector3 pos = Input.mousePosition;
            pos = Camera.main.ScreenToWorldPoint(pos);
            // The depth from the screen conversion is dropped so bullets stay on the 2D gameplay
            // plane.
            pos.z = 0;
            g.transform.position = pos;
            g.SetActive(true);
            
        }
    }
}
