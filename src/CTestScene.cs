/*
 * Two buttons load MainScene, one setting CGamePlayerMgr's mIsTestMode first and one clearing it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CTestScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnClickbtn_Test()
    {
        CGamePlayerMgr.GetInst().mIsTestMode = true;
        SceneManager.LoadScene("MainScene");
    }
    public void OnClickbtn_Start()
    {
        CGamePlayerMgr.GetInst().mIsTestMode = false;
        SceneManager.LoadScene("MainScene");
    }
}
