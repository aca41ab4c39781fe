/*
 * Drives a software cursor and tool selection from mouse and keyboard input each frame. The cursor
 * is a UI object moved by mouse axis deltas and clamped to the screen. Its world point is kept in
 * mousePosition, from which drag direction and speed are measured while the left button is held.
 * Escape toggles a pause menu that saves and restores the StageController state, and tools unlock
 * one per stage. Two coroutines temporarily disable tools and scale cursor sensitivity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerInputController : MonoBehaviour{

    public static PlayerInputController instance;
    public Vector2 mousePosition;
    public ToolType currentTool;
    private float speedMax = 40;
    public Vector2 direction;
    public Vector2 lastPosition;
    private float speed;
    public Transform currentToolTarget;
    public Image[] toolUIElementImages;
    public GameObject[] toolUIElements;
    public Sprite[] toolTextures;
    private Image cursorRenderer;
    public GameObject cursor;
    private RectTransform cursorRectTransform;
    public GameObject noDefeatText;
    public float sensitivityModifier;
    public bool toolIsEnabled;
    public GameObject mainMenu;
    StageController.StageState previousStageState;
    AudioSource audioSource;
    public AudioClip splash;
    void Awake()
    {
        currentTool = ToolType.HAND;
        instance = this;
        currentToolTarget = null;
        cursorRenderer = cursor.GetComponent<Image>();
        cursorRectTransform = cursor.GetComponent<RectTransform>();
        audioSource = GetComponent<AudioSource>();
        toolIsEnabled = true;
        sensitivityModifier = 1f;
        // Needs StageController.instance already assigned; previousStageState still holds its
        // default here, so the stage state becomes that enum's zero value.
        showMainMenu(false);
    }
    public void showMainMenu(bool showMenu)
    {
        if (showMenu)
            previousStageState = StageController.instance.stageState;
        // Opening saves the current state and pauses; closing restores what was saved when the
        // menu last opened.
        StageController.instance.stageState = showMenu ? StageController.StageState.PAUSE : previousStageState;
        mainMenu.SetActive(showMenu);
        if (showMenu)
            changeCursorLockedState(false);
        else
        {
            // The cursor is locked and the software cursor shown only when play resumes into GAME.
            if (StageController.instance.stageState == StageController.StageState.GAME)
                changeCursorLockedState(true);
            else
                changeCursorLockedState(false);
        }
    }
    public void changeCursorLockedState(bool state)
    {
        Cursor.lockState = state ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !state;
        cursor.SetActive(state);
    }
    public void updateToolUIElements()
    {
        for (int i = 0; i < toolUIElementImages.Length; ++i)
        {
            toolUIElementImages[i].color = Color.white;
            // One slot per stage reached: at stage 3, slots 0 to 2 show; both arrays are indexed
            // together, so they need equal length.
            toolUIElements[i].SetActive((i + 1 <= StageController.instance.stage));
        }
        if ((int)currentTool > StageController.instance.stage - 1)
        {
            // Drops a locked tool to the highest unlocked index; index 4 at stage 2 becomes 1.
            currentTool = (ToolType)StageController.instance.stage - 1;
        }

        selectTool(currentTool);
    }
    private void selectTool(ToolType tool)
    {
        if ((int)tool + 1 > StageController.instance.stage)
            return;
        ToolType oldTool = currentTool;
        currentTool = tool;
        toolUIElementImages[(int)oldTool].color = Color.white;
        toolUIElementImages[(int)currentTool].color = new Color(0.4f, 1, 0.4f);
        cursorRenderer.sprite = toolTextures[(int)currentTool];
    }

    void Update()
    {
        // Cheats run before the pause check, so they work while paused.
        processCheats();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showMainMenu(!mainMenu.activeSelf);
            // Resuming into GAME hides the system cursor, so the software cursor jumps to the real
            // mouse position.
            if (!Cursor.visible)
                cursor.transform.position = Input.mousePosition;
        }
        // While paused there are no tool, cursor, font size or speed updates.
        if (StageController.instance.stageState == StageController.StageState.PAUSE)
            return;
        if (toolIsEnabled)
        {
            changeTool();
            checkSplashSound();
        }

        doCursorMovement();

        if (Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Plus))
        {
            StageController.instance.storyText.fontSize += 1;
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus) || Input.GetKeyDown(KeyCode.Minus))
        {
            StageController.instance.storyText.fontSize -= 1;
        }
        measureSpeedAndDirection();
    }

    private void checkSplashSound()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-direction 2D raycast tests only the point under the cursor; the splash plays
            // when that point hits no collider.
            if (Physics2D.Raycast(Camera.main.ScreenToWorldPoint(cursor.transform.position), Vector2.zero).collider == null)
            {
                audioSource.PlayOneShot(splash, PlayerPreferences.soundVolume);
            }
        }
    }

    public void playBouncy(Vector3 force)
    {
        StartCoroutine(baseballToolBounce(force));
    }
    IEnumerator baseballToolBounce(Vector3 force)
    {
        toolIsEnabled = false;
        sensitivityModifier = 0;

        // Shrinks the push by 5 units per second, so a magnitude of 10 lasts about two seconds;
        // doCursorMovement, at zero sensitivity, still clamps the pushed cursor on the next
        // Update.
        while (force.magnitude > Time.deltaTime)
        {

            cursor.transform.position += force;
            force -= force.normalized * 5 * Time.deltaTime;
            yield return null;
        }
        toolIsEnabled = true;
        sensitivityModifier = 1;
    }
    internal void playOuchie(float duration)
    {
        StartCoroutine(handToolFlickerAndStun(duration));
    }

    IEnumerator handToolFlickerAndStun(float duration)
    {
        toolIsEnabled = false;
        float flick = 0;
        sensitivityModifier = 0.1f;
        while (duration > 0)
        {
            // Toggles the cursor every 0.05 seconds, about 20 times per second of stun, while
            // input moves at a tenth of its speed.
            if (flick <= 0f)
            {
                flick = 0.05f;
                cursor.SetActive(!cursor.activeSelf);
            }
            flick -= Time.deltaTime;
            duration -= Time.deltaTime;
            yield return null;
        }
        sensitivityModifier = 1f;
        toolIsEnabled = true;
        // Ensures the cursor ends visible whatever the last toggle left.
        cursor.SetActive(true);
    }

    private void doCursorMovement()
    {
        // Axis delta times preferred sensitivity times modifier, in screen pixels: an axis value
        // of 2 at sensitivity 7 moves 14 pixels before clamping.
        cursor.transform.position = new Vector3(Mathf.Clamp(cursor.transform.position.x + (Input.GetAxis("Mouse X")) * PlayerPreferences.mouseSensitivity * sensitivityModifier, 0, Screen.width), Mathf.Clamp(cursor.transform.position.y + (Input.GetAxis("Mouse Y")) * PlayerPreferences.mouseSensitivity * sensitivityModifier, 0, Screen.height), 0);
        mousePosition = Camera.main.ScreenToWorldPoint(cursor.transform.position);
    }
    private void processCheats()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            StageController.instance.changeStage(1);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            StageController.instance.changeStage(2);
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            StageController.instance.changeStage(3);
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            StageController.instance.changeStage(4);
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            StageController.instance.changeStage(5);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            // X toggles the no-defeat flag and its on-screen notice.
            StageController.instance.noDefeat = !StageController.instance.noDefeat;
            noDefeatText.SetActive(StageController.instance.noDefeat);
        }
    }

    private void measureSpeedAndDirection()
    {
        Vector2 currentPosition = mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            direction = Vector2.zero;
            lastPosition = currentPosition;
            speed = 0f;
        }
        if (Input.GetMouseButton(0))
        {
            // World-space move since the previous frame; 0.5 units in 0.02 seconds gives speed 25.
            // Both values keep their last reading after release.
            direction = currentPosition - lastPosition;
            speed = direction.magnitude / Time.deltaTime;
        }

        lastPosition = currentPosition;
    }
    private void changeTool()
    {
        // Keys 1 to 5 pick tools; selectTool ignores any not yet unlocked.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            selectTool(ToolType.HAND);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            selectTool(ToolType.BASEBALL);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            selectTool(ToolType.TONGS);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            selectTool(ToolType.DEFUSE);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            selectTool(ToolType.KNIFE);
        }
    }

    public float getSpeed()
    {
        // Capped at speedMax, 40; isMaxSpeed reports reaching that cap.
        return speed < speedMax ? speed : speedMax;
    }
    public bool isMaxSpeed()
    {
        return speed >= speedMax;
    }
}
