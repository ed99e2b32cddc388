/*
 * Keeps the current and high scores in a singleton that survives scene loads. It scales added
 * points by the current level and shows a popup above the player for large awards. It also exposes
 * change flags, computed in LateUpdate, for UI to poll.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    private const string _gameName = "JKBANGBANG";
    public static Score Instance{
        get;
        private set;
    }

    public int CurrentScore{
        get;
        private set;
    }

    public int HighScore{
        get;
        private set;
        
    }

    public bool ScoreChanged{
        get;
        private set;
    }

    public bool HighScoreChanged{
        get;
        private set;
    }

    //比較用の現在のスコアとハイスコア
    private int _lastScore;
    private int _lastHighScore;

    [SerializeField]
    private GameObject _prefab;

    //スコア演出のポジションを指定するオブジェクト
    public Transform _target;

    private void Awake() {
        if(Instance == null){
            Instance = this;
            // Only the first instance persists and sets the high score to zero; later copies
            // destroy themselves, so the high score carries over across scene reloads.
            DontDestroyOnLoad(gameObject);
            HighScore = _lastHighScore = 0;
        }else{
            Destroy(gameObject);
        }
        
    }

    // Start is called before the first frame update
    private void Start()
    {
        CurrentScore = _lastScore = 0;
        // Both flags start true so displays refresh on the first frame.
        ScoreChanged = true;
        HighScoreChanged = true;
    }

    //UIが最後にUpdateでならないように
    private void LateUpdate() {
        ScoreChanged = HighScoreChanged = false;
        //現在のスコアとハイスコアの違いを比較し、trueを決定
        ScoreChanged = CurrentScore != _lastScore;
        HighScoreChanged = HighScore != _lastHighScore;
    }

    //スコアを追加する
    public void AddScore(float score){
        //基礎得点にレベル補正をかける
        score *= LevelManager.Instance.CurrentLevel * 0.08f + 1;
        CurrentScore += (int)score;
        // The popup threshold is tested on the scaled value, so the 560 above triggers it.
        if(score >= 500){
            if(_target == null) return;
            ScoreDisplay display = ScoreDisplayManager.Instance.ScoreDisplay.GetObject(_prefab).GetComponent<ScoreDisplay>();
            display.transform.position = _target.position + new Vector3(0, 0.5f);
            display.SetDigit((int)score);
        }
        
        //ハイスコア更新
        if(CurrentScore > HighScore) HighScore = CurrentScore;
    }

    //シーン再読み込み時
    public void StartGame(){
        // After a reload the persistent Score has to be pointed at the new player, because the
        // popup position is taken from _target.
        _target = GameObject.FindWithTag("Player").transform;
    }

    //スコアを0にしたいとき
    public void ResetScore(){
        CurrentScore = 0;
    }

    //ハイスコアを0にしたいとき
    public void ResetHighScore(){
        HighScore = 0;
    }
}
