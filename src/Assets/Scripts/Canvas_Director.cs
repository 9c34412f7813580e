/*
 * Drives the game's HUD: coin counter pulses, interaction-key tips, hand-control tips, the hazard
 * slider, the skip-scene hint, the death screen and the black fade played before loads. Start
 * copies inspector references into static fields and stores itself in instance, so other scripts
 * reach the UI through Canvas_Director.instance, and every method below assumes Start has already
 * run. Timed hides go through coroutines started on instance or through Invoke, so each of those
 * tips closes itself after a fixed delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//Этот скрипт управляет канвасом, который, в свою очередь, показывает информацию по типу heals/coins.
public class Canvas_Director : MonoBehaviour
{
    public CanvasGroup_Manager CoinsPanel;
    private Animator CoinsPanel_Animator;
    private static CanvasGroup TipGroup;
    private static Image TipImage;
    public Sprite[] TipsSprites;
    private static Sprite[] TSprites;
    public CanvasGroup HandsGroup;
    public Image LHandTip;
    public Image RHandTip;
    public Animator BlackScreen;
    private static Animator BlackScreenAnim;
    private static CanvasGroup GearLoadPanel;
    public Animator BiohazardPanel;
    private static Animator HazardSliderAnim;
    private static Slider HazardSlider;
    public CanvasGroup ConditionTips;
    private static CanvasGroup ConditTips;
    public Image Hands;
    public static Image HandsImage;

    public CanvasGroup SceneSkipper;
    public static CanvasGroup SkipScene;
    public static bool CanSkipScene;

    public Animator DeathScreen;
    private static Animator DeathScreenAnimator;

    public Scene_Loader SceneReloader;
    public static Canvas_Director instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        TSprites = TipsSprites;
        HandsImage = Hands;
        CoinsPanel_Animator = CoinsPanel.GetComponent<Animator>();
        // Index 1 takes the second CanvasGroup in hierarchy order, and the search includes this
        // object itself, so reordering children changes which group acts as the tip.
        TipGroup = GetComponentsInChildren<CanvasGroup>()[1];
        TipImage = TipGroup.GetComponentInChildren<Image>();
        BlackScreenAnim = BlackScreen;
        HazardSliderAnim = BiohazardPanel;
        HazardSlider = HazardSliderAnim.GetComponentInChildren<Slider>();
        ConditTips = ConditionTips;
        // Same hierarchy-order rule: the loading-gear group must be the second CanvasGroup found
        // under the black screen.
        GearLoadPanel = BlackScreenAnim.GetComponentsInChildren<CanvasGroup>()[1];
        SkipScene = SceneSkipper;
        DeathScreenAnimator = DeathScreen;
    }

    public void AddGaikaCanvas()
    {
        // The label is read from the saved coin total before the panel animates, so callers must
        // change Coins_Amount_Local first.
        CoinsPanel.GetComponentInChildren<Text>().text = GameData_Saver.Coins_Amount_Local.ToString();
        CoinsPanel.FadeIn();
        CoinsPanel_Animator.SetTrigger("Add");
    }
    public void ShowGaikaDeny()
    {
        CoinsPanel.FadeIn();
        CoinsPanel_Animator.SetTrigger("Deny");
    }
    public void ShowCanSkipScene()
    {
        // CanSkipScene stays true only for the 1.5 seconds the hint is visible; FadeOutSkipper
        // clears both together.
        SkipScene.alpha = 1;
        CanSkipScene = true;
        instance.StartCoroutine("FadeOutSkipper");
    }
    IEnumerator FadeOutSkipper()
    {
        yield return new WaitForSeconds(1.5f);
        SkipScene.alpha = 0;
        CanSkipScene = false;
    }
    public void ShowDeathScreen()
    {

        DeathScreenAnimator.SetTrigger("Dead");
       instance.StartCoroutine("StartDeathReload");
    }
    IEnumerator StartDeathReload()
    {
        // Seven seconds after the death trigger, the screen fades to black and the scene reloader
        // starts.
        yield return new WaitForSeconds(7);
        FadeIn();
        instance.SceneReloader.StartLoad();
    }
    public void ShowETip()
    {
        // Sprite table layout, joystick entry first in each pair: 0/1 for the E tip, 2/3 for F,
        // 4/5 joystick hands, 6/7 keyboard hands, so TipsSprites needs at least eight entries.
        if (Input_Determinant.CheckJoystick())
        {
            TipImage.sprite = TSprites[0];
        }
        else
        {
            TipImage.sprite = TSprites[1];
        }
        TipGroup.alpha = 1;
    }
    public void ShowFTip()
    {
        if (Input_Determinant.CheckJoystick())
        {
            TipImage.sprite = TSprites[2];
        }
        else
        {
            TipImage.sprite = TSprites[3];
        }
        TipGroup.alpha = 1;
    }
    public void ShowHandsTip()
    {
        if (Input_Determinant.CheckJoystick())
        {
            LHandTip.sprite = TSprites[4];
            RHandTip.sprite = TSprites[5];
        }
        else
        { 
            LHandTip.sprite = TSprites[6];
            RHandTip.sprite = TSprites[7];
        }
        HandsGroup.alpha = 1;
        // The hands tip hides itself after four seconds, while the E and F tips stay until
        // CloseETip is called.
        Invoke("CloseHandsTip", 4f);
    }
    public void CloseHandsTip()
    {
        HandsGroup.alpha = 0;
    }

    public void CloseETip()
    {
        TipGroup.alpha = 0;
    }
    public void FadeIn()
    {
        BlackScreenAnim.Play("BlackScreen");
    }
    public void FadeInLoadNext()
    {
        BlackScreenAnim.Play("BlackScreen");
        GearLoadPanel.gameObject.SetActive(true);
    }
    public void ShowFlegmaHazard()
    {
        HazardSliderAnim.SetTrigger("Open");
        // The slider takes the saved flegm value directly, so its min and max must match that
        // value's range.
        HazardSlider.value = GameData_Saver.Robot_Flegm_Local;
    }
    public void ShowFlegmaHands()
    {
        ConditTips.alpha = 1;
        HandsImage.gameObject.SetActive(true);
        // Condition tips and the hands image stay visible for five seconds before CloseFlegmaHands
        // hides them.
        instance.StartCoroutine("CloseFlegmaHands");
    }
    IEnumerator CloseFlegmaHands()
    {
        yield return new WaitForSeconds(5f);
        ConditTips.alpha = 0;
        HandsImage.gameObject.SetActive(false);
    }
}
