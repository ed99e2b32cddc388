/*
 * Toggles a pause on right-click by setting Time.timeScale to zero, and shows the pause and exit
 * texts while paused. Input is ignored once GameManager reports game over. A single instance is
 * kept through the static Instance property.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    [SerializeField]
    private GameObject _pauseText;
    [SerializeField]
    private GameObject _exitText;
    
    public static Pause Instance { get; private set; }
    public bool IsPaused { get; private set; }

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy destroys itself and returns before it touches the texts.
            Destroy(gameObject);
            return;
        }

        IsPaused = false;
        _pauseText.SetActive(false);
        _exitText.SetActive(false);
    }

    private void Update()
    {
        if(GameManager.Instance.IsGameOver)
        {
            return;
        }

        if(Input.GetKeyDown(KeyCode.Mouse1))
        {
            IsPaused = !IsPaused;

            if(IsPaused) 
            {
                Time.timeScale = 0;
            } 
            else 
            {
                Time.timeScale = 1;
            }
        }

        // Text visibility is set again every frame to match IsPaused.
        if(IsPaused)
        {
            _exitText.SetActive(true);
            _pauseText.SetActive(true);
        }
        else
        {
            _exitText.SetActive(false);
            _pauseText.SetActive(false);
        }
    }

    public void OnClickExit()
    {
        Application.Quit();
    }
}
