/*
 * Drives the spell selection panel that pops up near the player. Releasing the mouse during an
 * unpaused run opens the panel at the player's screen position, and pressing the mouse closes it.
 * While the panel is open, a quality marker swings back and forth and each equipped spell shows
 * its cooldown or a ready glow. The two buttons cast a spell through the player controller and
 * close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellUIController : MonoBehaviour
{
    public static SpellUIController instance;

    public GameObject canvas;

    public RectTransform spellPanelTransform;
    public RectTransform qualityMarkerTransform;
    public float qualityPanelWidth;

    public float speed;
    float currentPosition;

    bool isActive = false;

    public Image spell1Image;
    public Image spell2Image;

    public GameObject spell1CooldownGO;
    public GameObject spell2CooldownGO;

    public GameObject spell1GlowGO;
    public GameObject spell2GlowGO;

    public Text spell1CooldownText;
    public Text spell2CooldownText;

    MELVANIA.Player.PlayerController playerController;
    public Camera mainCamera;
    public Canvas spellCanvas;

    public float offsetX;
    public float offsetY;

    int screenHeight;
    int screenWidth;
    Vector3 screenPos;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Read in Start, after every Awake, so RunManager.instance is expected to be set. Screen
        // size is cached here and not refreshed on later resizes.
        playerController = MELVANIA.Managers.RunManager.instance.playerController;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive && !MELVANIA.Managers.RunManager.instance.paused)
        {
            // Marker angle in degrees on Z: at speed 100 it passes 65 after about 0.66 s, flips to
            // -100 and swings down toward -65. Checking the sign of speed flips it once per
            // crossing rather than every frame past the limit.
            currentPosition += speed * Time.deltaTime;
            qualityMarkerTransform.rotation = Quaternion.Euler(0, 0, currentPosition);
            if ((currentPosition > 65f && speed > 0f) || (currentPosition < -65f && speed < 0f))
            {
                speed *= -1f;
            }

            if (playerController.playerGunAndSpellSwapper.currentSpell1.cooldownLeft > 0)
            {
                spell1CooldownGO.SetActive(true);
                spell1GlowGO.SetActive(false);
                // The cast truncates, so 2.7 s shows "2" and the last part-second shows "0".
                spell1CooldownText.text = ((int)playerController.playerGunAndSpellSwapper.currentSpell1.cooldownLeft).ToString();
            }
            else
            {
                spell1CooldownGO.SetActive(false);
                spell1GlowGO.SetActive(true);
            }

            if (playerController.playerGunAndSpellSwapper.currentSpell2.cooldownLeft > 0)
            {
                spell2CooldownGO.SetActive(true);
                spell2GlowGO.SetActive(false);
                spell2CooldownText.text = ((int)playerController.playerGunAndSpellSwapper.currentSpell2.cooldownLeft).ToString();
            }
            else
            {
                spell2CooldownGO.SetActive(false);
                spell2GlowGO.SetActive(true);
            }
        }

        if (Input.GetMouseButtonUp(0) && (MELVANIA.Managers.RunManager.instance.inRun) && (!MELVANIA.Managers.RunManager.instance.paused))
        {
            // When a tutorial manager exists, the panel opens only if it allows the spell UI;
            // without one, it always opens.
            if(MELVANIA.Managers.TutorialManager.instance != null)
            {
                if (!MELVANIA.Managers.TutorialManager.instance.showSpellUI)
                {
                    return;
                }
            }
            Init();
        }
        if (Input.GetMouseButtonDown(0))
        {
            DeactivateCanvas();
        }
    }

    public void Init()
    {
        ActivateCanvas();
        // Offsets are fractions of the cached screen size: offsetX 0.1 on a 1920 px wide screen
        // adds 192 px.
        screenPos = mainCamera.WorldToScreenPoint(playerController.transform.position) + new Vector3(screenWidth * offsetX, screenHeight * offsetY);
        // Divides pixels by the canvas scale factor to get canvas units, so 400 px at scale factor
        // 2 becomes 200; z is dropped in the conversion to Vector2.
        spellPanelTransform.anchoredPosition = screenPos*1/ spellCanvas.scaleFactor;
    }

    public void Spell1()
    {
        playerController.CastSpell(true);
        DeactivateCanvas();
    }

    public void Spell2()
    {
        playerController.CastSpell(false);
        DeactivateCanvas();
    }

    void ActivateCanvas()
    {
        canvas.SetActive(true);
        // The marker restarts at the centre each time the panel opens.
        currentPosition = 0;
        spell1Image.overrideSprite = playerController.playerGunAndSpellSwapper.currentSpell1.spellIcon;
        spell2Image.overrideSprite = playerController.playerGunAndSpellSwapper.currentSpell2.spellIcon;
        isActive = true;
    }

    void DeactivateCanvas()
    {
        canvas.SetActive(false);
        isActive = false;
    }

    int GetQuality()
    {
        // Distance from the middle in thirds of the half width. With width 130: position 65 gives
        // 0 and quality 2, 30 gives 1.6 and quality 1, and 0 gives 3, clamped to 2, so quality 0.
        // Positions outside 0..width return negatives, e.g. -65 returns -4.
        float val = Mathf.Abs(currentPosition - qualityPanelWidth / 2);
        val = val / (qualityPanelWidth / 2) * 3;
        int a = Mathf.FloorToInt(val);
        if (a == 3)
        {
            a = 2;
        }
        return 2 - a;
    }
}
