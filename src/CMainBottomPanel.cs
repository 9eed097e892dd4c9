/*
 * Owns the five content panels under the bottom bar and switches between them. Create finds each
 * sub-panel among the children and creates all of them except the info panel. Refresh repeats
 * those Create calls. PanelOpen shows only the panel chosen by mCurrentIndex, which CMainBottomBtn
 * sets before calling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMainBottomPanel : CMold
{
    public CMainBottomUIMold mpMainBottomUIMold;
    public CMeditationPanel mpMeditationPanel;
    public CGameInfoPanel mpGameInfoPanel;
    public CFairyPanel mpFairyPanel;
    public CYogaPanel mpYogaPanel;
    public COutingPanel mpOutingPanel;
    public CShopPanel mpShopPanel;

    public int mCurrentIndex;

    public void SetMainBottomUIMold(CMainBottomUIMold tpMainBottomUIMold)
    {
        mpMainBottomUIMold = tpMainBottomUIMold;
    }

    public override void Create()
    {
        mpMeditationPanel = GetComponentInChildren<CMeditationPanel>();
        mpFairyPanel = GetComponentInChildren<CFairyPanel>();
        mpYogaPanel = GetComponentInChildren<CYogaPanel>();

        // The info panel is only looked up here; it refreshes itself in its own Update and has no
        // Create call.
        mpGameInfoPanel = GetComponentInChildren<CGameInfoPanel>();
        mpOutingPanel = GetComponentInChildren<COutingPanel>();
        mpShopPanel = GetComponentInChildren<CShopPanel>();

        mpMeditationPanel.Create();
        mpFairyPanel.Create();
        mpYogaPanel.Create();
        mpShopPanel.Create();
        mpOutingPanel.Create();
   }

    public void Refresh()
    {
        mpMeditationPanel.Create();
        mpFairyPanel.Create();
        mpYogaPanel.Create();
        mpShopPanel.Create();
        mpOutingPanel.Create();
    }

    public void PanelOpen()
    {
        // Closing every panel first keeps at most one open. An index outside 0 to 4 leaves all
        // panels closed.
        PanelClose();
        switch (mCurrentIndex)
        {
            case 0:
                mpMeditationPanel.Open();          
                break;
            case 1:
                mpFairyPanel.Open();
                break;
            case 2:
                mpYogaPanel.Open();
                break;
            case 3:
                mpOutingPanel.Open();
                break;
            case 4:
                mpShopPanel.Open();
                break;
        }
    }

    public void PanelClose()
    {
        mpMeditationPanel.Close();
        mpFairyPanel.Close();
        mpYogaPanel.Close();

        mpShopPanel.Close();

        mpOutingPanel.Close();
    }
}
