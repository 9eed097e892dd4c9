/*
 * Holds the prefab assets other code spawns. One shared CPFMgr is made on the first GetInst call,
 * and Create fills every field by loading from the Resources folder. Each field stays null until
 * Create has run, so Create must come before any use.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFMgr
{
    /// <summary>
    /// The single shared instance; with the constructor private, GetInst is the only way to reach
    /// it.
    /// </summary>
    static CPFMgr mpInstance = null;

    // 메모리 할당.
    private CPFMgr()
    {
    }

    // 기능 : 인스턴스 얻기
    public static CPFMgr GetInst()
    {
        // 만약에, 인스턴스 변수에 메모리가 할당된 적이 없다면,
        if (mpInstance == null)
        {
            // 메모리를 할당한다.
            mpInstance = new CPFMgr();
        }
        return mpInstance;
    }

    public CPFJewelry mpPFJewelry;
    public CPF_Heart_Particle mpPF_Heart_Particle;
    public CPF_Heart_Particle mpPF_Heart_Particle_2;
    public CPF_Heart_Particle mpPF_Smile_Particle;

    /// <summary>
    /// All ten jewel prefabs, like the heart and smile ones, are loaded by the CPF_Heart_Particle
    /// component, so each asset must carry that component.
    /// </summary>
    public CPF_Heart_Particle mpjewel1Particle;
    public CPF_Heart_Particle mpjewel2Particle;
    public CPF_Heart_Particle mpjewel3Particle;
    public CPF_Heart_Particle mpjewel4Particle;
    public CPF_Heart_Particle mpjewel5Particle;
    public CPF_Heart_Particle mpjewel6Particle;
    public CPF_Heart_Particle mpjewel7Particle;
    public CPF_Heart_Particle mpjewel8Particle;
    public CPF_Heart_Particle mpjewel9Particle;
    public CPF_Heart_Particle mpjewel10Particle;

    public ParticleSystem mpYogaTouchParticle;
    public ParticleSystem mpYogaCriticalParticle;

    public CPFCat mpPFCat;
    public CPFHealText mpPFHealText;
    public CPFHealTextCat mpPFHealTextCat;

    public Text mpPFText;

    // 기능 : 메모리 할당
    public void Create()
    {
        // Resources.Load returns null when the path is missing or the prefab lacks the requested
        // component, so a renamed asset surfaces later as a null field rather than here.
        mpPFJewelry = Resources.Load<CPFJewelry>("Prefabs/PFJewelry");
        mpPF_Heart_Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/PF_Heart_Particle");
        mpPF_Heart_Particle_2 = Resources.Load<CPF_Heart_Particle>("Prefabs/PF_Heart_Particle_2");
        mpPFHealText = Resources.Load<CPFHealText>("Prefabs/PFHealText");

        mpPF_Smile_Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/PF_Smile_Particle");

        mpjewel1Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel1Particle");
        mpjewel2Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel2Particle");
        mpjewel3Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel3Particle");
        mpjewel4Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel4Particle");
        mpjewel5Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel5Particle");
        mpjewel6Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel6Particle");
        mpjewel7Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel7Particle");
        mpjewel8Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel8Particle");
        mpjewel9Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel9Particle");
        mpjewel10Particle = Resources.Load<CPF_Heart_Particle>("Prefabs/jewel10Particle");


        // These two are loaded by the plain ParticleSystem component rather than a custom script.
        mpYogaTouchParticle = Resources.Load<ParticleSystem>("Prefabs/StarBurst2D");
        mpYogaCriticalParticle = Resources.Load<ParticleSystem>("Prefabs/StarBurst2D_c");

        mpPFCat = Resources.Load<CPFCat>("Prefabs/PFCat");
        mpPFHealTextCat = Resources.Load<CPFHealTextCat>("Prefabs/PFHealTextCat");

        mpPFText = Resources.Load<Text>("Prefabs/PFText");
    }
}
