/*
 * Scene singleton that runs a play session. Start resets the score and fills the level, score and
 * high-score texts, and Update refreshes them from the Score and LevelManager flags. When the
 * player's ShookoControler reports death, it sets IsGameOver, which freezes coin movement, shows
 * one of two game-over texts and starts a coroutine that loads the Title scene after _restartTime.
 * It also spawns the panda once when the level reaches _pandaLevel.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	private const string _LEVEL_TEXT = "LEVEL : ";
	private const string _CURRENT_SCORE = "SCORE : ";
	private const string _HIGH_SCORE = "HIGH SCORE : ";

	[SerializeField]
	private GameObject _player;

	[SerializeField]
	private float _restartTime;

	[SerializeField]
	private GameObject _levelText;

	[SerializeField]
	private GameObject _currentScoreText;

	[SerializeField]
	private GameObject _highScoreText;

	[SerializeField]
	private GameObject _gameOverText;

	[SerializeField]
	private GameObject _gameOverHighScoreText;

	public Vector3 _pandaPos;

	public int _pandaLevel;

	public bool _isPanda;

	public GameObject _panda;

	public static GameManager Instance { get; private set; }

	void Awake () {
		if (Instance == null) {
			Instance = this;
		}
		else {
			Destroy (gameObject);
			return;
		}
	}

	public bool IsGameOver {
		get;
		private set;
	}

	// Use this for initialization
	void Start () {
		Score.Instance.ResetScore ();
		_levelText.GetComponent<UnityEngine.UI.Text> ().text = _LEVEL_TEXT + LevelManager.Instance.CurrentLevel;
		_currentScoreText.GetComponent<UnityEngine.UI.Text> ().text = _CURRENT_SCORE + Score.Instance.CurrentScore;
		_highScoreText.GetComponent<UnityEngine.UI.Text> ().text = _HIGH_SCORE + Score.Instance.HighScore;
		Score.Instance.StartGame ();
		_gameOverText.SetActive (false);
		_gameOverHighScoreText.SetActive (false);
		IsGameOver = false;
		_isPanda = false;
	}

	// Update is called once per frame
	void Update () {
		// This runs before the game-over check, so the panda can still appear after the player
		// dies; _isPanda limits it to one spawn per session.
		if (_pandaLevel == LevelManager.Instance.CurrentLevel && _isPanda == false) {
			Instantiate (_panda, _pandaPos, Quaternion.identity);
			_isPanda = true;
		}
		if (IsGameOver) {
			return;
		}
		CheckScoreChanged ();
		CheckLevelChanged ();

		if (_player.GetComponent<ShookoControler> ().IsDead) {
			IsGameOver = true;
			// Equal scores mean this run set the high score, so the high-score version of the
			// game-over text is shown.
			if (Score.Instance.CurrentScore == Score.Instance.HighScore) {
				_gameOverHighScoreText.SetActive (true);
			} else {
				_gameOverText.SetActive (true);
			}
			// IsGameOver stays true from here on, so this branch and the coroutine run only once.
			StartCoroutine (ResetGame ());
		}
	}

	private void CheckLevelChanged() {
		if (LevelManager.Instance.IsLevelUp) {
			_levelText.GetComponent<UnityEngine.UI.Text> ().text = _LEVEL_TEXT + LevelManager.Instance.CurrentLevel;
		}
	}

	private void CheckScoreChanged() {
		if (Score.Instance.ScoreChanged) {
			_currentScoreText.GetComponent<UnityEngine.UI.Text> ().text = _CURRENT_SCORE + Score.Instance.CurrentScore;
		}
		if (Score.Instance.HighScoreChanged) {
			_highScoreText.GetComponent<UnityEngine.UI.Text> ().text = _HIGH_SCORE + Score.Instance.HighScore;
		}
		if (Score.Instance.CurrentScore == Score.Instance.HighScore) {
			// Once the score matches the high score, the text turns yellow, and nothing here sets
			// it back.
			_currentScoreText.GetComponent<UnityEngine.UI.Text> ().color = Color.yellow;
		}
	}

	private  IEnumerator ResetGame() {
		// Static fields survive scene loads, so KumaGreen._count is zeroed here before the Title
		// scene loads.
		KumaGreen._count = 0;
		Score.Instance.ResetScore ();
		yield return new WaitForSeconds (_restartTime);
		Application.LoadLevel("Title");
	}
}
