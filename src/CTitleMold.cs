/*
 * Title screen controller: Start schedules StartOpen to reveal the start object after 2.4 seconds,
 * and the start button loads TestScene when the scene's test flag is set, otherwise MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CTitleMold : MonoBehaviour
{
    public CTitleScene mpTitleScene;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("StartOpen", 2.4f);
    }

    public void StartOpen()
    {
        mpTitleScene.mpStart.SetActive(true);
    }

    public void OnClickbtn_Start()
    {
        if (mpTitleScene.mIsTest)
        {
            SceneManager.LoadScene("TestScene");
        }
        else
        {
            SceneManager.LoadScene("MainScene");
        }
    }
}
