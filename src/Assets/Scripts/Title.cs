using UnityEngine;
using UnityEngine.UI;

public class Title : MonoBehaviour {

  [SerializeField]private Text _highScore;
  [SerializeField]private GameObject _slider;
  private Slider _volumeSlider;//ボリュームスライダー
  private bool _isStart;
  // Use this for initialization
  void Start () {
    // Score.Instance must already exist when this Start runs.
    _highScore.text = "HIGH SCORE\n"+Score.Instance.HighScore;
    _volumeSlider = _slider.GetComponent<Slider>();
    _isStart = false;
    //ボリュームスライダーの初期値をセット
    _volumeSlider.value = AudioManager.Instance.Volume;
  }
	
  // Update is called once per frame
  void Update () {
	  
  }

  /// <summary>
  /// スタートボタンを押したら
  /// </summary>
  public void OnClickStart()
  {
    Application.LoadLevel ("MainGame");
  }

  /// <summary>
  /// エンドボタンが押された時
  /// </summary>
  public void OnClickEnd()
  {
    Application.Quit();
  }

  /// <summary>
  /// スライダーが動いたら
  /// </summary>
  public void OnSliderChenge()
  {
    // Volume is saved before the first-call check, so no change is lost.
    AudioManager.Instance.Volume = _volumeSlider.value;
    //最初の一回目は鳴らさない
    if (!_isStart)
    {
      // This first call is taken to be the one caused by Start assigning the saved volume, so it
      // plays no sound.
      _isStart = true;
      return;
    }
    AudioManager.Instance.PlaySound(AudioManager.AudioName.Coin);
  }
}
