using UnityEngine;

/// <summary>
/// Root of TitleScene. Holds the start button, which stays hidden until CTitleMold shows it 2.4 s
/// after the scene opens, and mIsTest, which sends the start to TestScene instead of MainScene.
/// </summary>
public class CTitleScene : MonoBehaviour
{
    public GameObject mpStart;
    public bool mIsTest;

    void Start()
    {
        // Hidden here, so the button can only be pressed once CTitleMold.StartOpen has run.
        mpStart.SetActive(false);
    }
}
