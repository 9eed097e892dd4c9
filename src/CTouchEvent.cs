using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Drives tap, yoga and hold input each frame once the main scene reports it has loaded.
/// </summary>
public class CTouchEvent : CMold
{
    private CMainScene mpMainScene;
    public float mTime;

    public CTouchEvent()
    {
    }

    public void SetMainScene(CMainScene tpMainScene)
    {
        mpMainScene = tpMainScene;
    }

    /// <summary>
    /// Nothing runs until SetMainScene has been called and the scene's mIsLoad is true.
    /// </summary>
    void Update()
    {
        if (mpMainScene.mIsLoad)
        {
            TouchEvent();
        }
    }

    public void TouchEvent()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Each touch casts its ray from its own position.
                Vector2 tMousePos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                Ray2D tRay = new Ray2D(tMousePos, Vector2.zero);
                RaycastHit2D tRayHit = Physics2D.Raycast(tRay.origin, tRay.direction);
                
                Touch touch = Input.GetTouch(i);


                // Lifting a finger always clears mIsSkill_4_On, even when the ray hits nothing.
                if (touch.phase == TouchPhase.Ended)
                {
                    mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4_On = false;

                    if (tRayHit.collider != null)
                    {
                        if (tRayHit.collider.tag == "touch_0" || tRayHit.collider.tag == "touch_1")
                        {
                            //if water click
                            if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId) && CGamePlayerMgr.GetInst().mHeal != null) //UI Click or mHeal none
                            {
                                mpMainScene.mpMainMold.OnTouch_Add_0();
                            }
                        }
                        else if (tRayHit.collider.tag == "touch_yoga")
                        {
                            // The yoga tap uses this touch's own position.
                            Vector2 mClickPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                            mpMainScene.mpMainMold.mpPlayYogaPanel.AddTap(mClickPoint);
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Stationary)
                {

                    if (tRayHit.collider != null && (tRayHit.collider.tag == "touch_0" || tRayHit.collider.tag == "touch_1"))
                    {
                        // The hold counts only while a heal is pending and skill slot 3 has time
                        // left.
                        if (CGamePlayerMgr.GetInst().mHeal != null && CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime > 0)
                        {
                            mTime += Time.deltaTime * 1.0f;

                            // After half a second of holding, for example 30 frames at 60 fps, the
                            // skill starts once. The mIsSkill_4 check keeps it from starting again
                            // on every later frame.
                            if(mTime > 0.5 && !mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4)
                            {
                                mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4 = true;
                                mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4_On = true;
                                StartCoroutine(mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.StartSkill_4(tMousePos));
                            }
                        }
                    }
                    
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (tRayHit.collider != null && (tRayHit.collider.tag == "touch_0" || tRayHit.collider.tag == "touch_1"))
                    {
                        if (CGamePlayerMgr.GetInst().mHeal != null && CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime > 0)
                        {
                            mTime += Time.deltaTime * 1.0f;

                            if(mTime > 0.5 && !mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4)
                            {
                                mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4 = true;
                                mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4_On = true;
                                StartCoroutine(mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.StartSkill_4(tMousePos));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // mTime resets only when no finger is touching, so lifting one finger while another
            // stays down keeps the hold time.
            mTime = 0;
        }
    }


    /// <summary>
    /// Mouse version of the same rules for playing in the editor. It resets mTime on button release
    /// instead of when all touches end.
    /// </summary>
    public void MouseEvent()
    {
        Vector2 tMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Ray2D tRay = new Ray2D(tMousePos, Vector2.zero);
        RaycastHit2D tRayHit = Physics2D.Raycast(tRay.origin, tRay.direction);


        if (Input.GetMouseButtonUp(0))
        {
            mTime = 0;

            // Checks that the bottom panel exists before clearing the skill flag.
            if(mpMainScene.mpMainBottomUIMold.mpMainBottomPanel != null)
            {
                mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4_On = false;
            }

            if (tRayHit.collider != null)
            {
                if (tRayHit.collider.tag == "touch_0" || tRayHit.collider.tag == "touch_1")
                {
                    //if water click
                    if (!EventSystem.current.IsPointerOverGameObject() && CGamePlayerMgr.GetInst().mHeal != null) //UI Click or mHeal none
                    {
                        mpMainScene.mpMainMold.OnTouch_Add_0();
                    }
                }
                else if (tRayHit.collider.tag == "touch_yoga")
                {
                    mpMainScene.mpMainMold.mpPlayYogaPanel.AddTap(tMousePos);
                }
                
            }
           
            
        }
        else if (Input.GetMouseButton(0))
        {
            if(tRayHit.collider != null)
            {
                if (tRayHit.collider.tag == "touch_0" || tRayHit.collider.tag == "touch_1")
                {
                    if (CGamePlayerMgr.GetInst().mHeal != null && CGamePlayerMgr.GetInst().mSkillSaveData[(int)Enum_Skill.UnityAds].mTime > 0)
                    {
                        mTime += Time.deltaTime * 1.0f;

                        if(mTime > 0.5 && !mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4)
                        {
                            mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4 = true;
                            mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.mIsSkill_4_On = true;
                            StartCoroutine(mpMainScene.mpMainBottomUIMold.mpMainBottomPanel.mpMeditationPanel.StartSkill_4(tMousePos));
                        }
                    }
                }
            }
           
        }
    }
}
