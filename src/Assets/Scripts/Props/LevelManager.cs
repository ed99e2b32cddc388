/*
 * Raises a global level counter by one each time _nextLevelupInterval seconds pass. It exposes the
 * counter through a scene-local singleton, with a flag that is true only on the frame a level-up
 * happened.
 */
using UnityEngine;

//レベル管理
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance{
        get;
        private set;
    }

    //現在のレベル
    public int CurrentLevel {
        get;
        private set;
    }

    //レベルを上げる間隔
    [SerializeField]
    private float _nextLevelupInterval;

    //前にレベルが上がったフレーム
    private float _lastLevelUpTime;

    //レベルが上がったフレームだけtrue
    public bool IsLevelUp{
        get;
        private set;
    }

    //レベルの上限値
    public int MaxLevel{
        get{
            return _maxLevel;
        }
    }

    [SerializeField]
    private int _maxLevel;

    private void Awake() {
        if(Instance == null){
            Instance = this;
        }else{
            Destroy(gameObject);
        }   
    }

    void Start()
    {
        CurrentLevel = 0;
        _lastLevelUpTime = Time.time;
        // Starting true makes level 0 count as a level-up on the first frame.
        IsLevelUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        CheckLevelUp();
    }

    //有る一定時間ごとにレベルをあげる
    private void CheckLevelUp(){
        // The comparison is strict: with interval 10 started at t = 0, level 1 arrives on the
        // first frame after t = 10.
        if(Time.time > _lastLevelUpTime + _nextLevelupInterval){
            CurrentLevel++;
            _lastLevelUpTime = Time.time;
            IsLevelUp = true;
        }else{
            IsLevelUp = false;
        }

    }
}
