/*
 * Keeps itself across scene loads and saves a screenshot on each middle-click.
 */
using UnityEngine;

public class Cameraman : MonoBehaviour
{
    private int pictureNum;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        pictureNum = 0;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Mouse2))
        {
            // The first click writes Screen0.png, the next Screen1.png.
            Application.CaptureScreenshot("Screen" + pictureNum + ".png");
            pictureNum++;
            Debug.Log("激写！");
        }
    }
}
