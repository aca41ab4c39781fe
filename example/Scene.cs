// What the Unity scene and its prefabs would hold, made in code: the objects, the scripts' public
// fields wired, the buttons bound. Art is a blank sprite.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public StageController stageController;
    public PlayerInputController playerInputController;
    public Transform enemyContainer;
    /// <summary>
    /// Maps a command word to the button object, whose activeInHierarchy decides whether it can be
    /// clicked, and to the action a click runs.
    /// </summary>
    readonly Dictionary<string, (GameObject button, Action onClick)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>Clears the engine and builds the scene; its objects wake on the next frame.</summary>
    public static Scene Load()
    {
        // Runs before any object is made, as each new GameObject adds itself to Engine.objects.
        Engine.Reset();
        Scene scene = new Scene();
        Sprite blank = new Sprite { name = "blank" };
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);

        GameObject game = new GameObject("Game");
        StageController stage = scene.stageController = game.AddComponent<StageController>();
        EnemySpawnController spawner = game.AddComponent<EnemySpawnController>();
        PlayerInputController input = scene.playerInputController = game.AddComponent<PlayerInputController>();
        game.AddComponent<AudioSource>();
        input.splash = new AudioClip { name = "splash" };

        GameObject hotGF = new GameObject("HotGF");
        hotGF.AddComponent<SpriteRenderer>().sprite = blank;
        hotGF.AddComponent<CircleCollider2D>().isTrigger = true;
        hotGF.AddComponent<HotGF>();
        spawner.hotGF = hotGF.transform;
        // The spawner and show share this transform; show lists its children as the enemies.
        spawner.enemyContainer = scene.enemyContainer = new GameObject("Enemies").transform;

        Transform prefabs = new GameObject("Prefabs").transform;
        // Prefabs hang under this inactive holder, so they are inactive in the hierarchy;
        // Instantiate copies only each object's own active flag and gives the top copy no parent,
        // so copies are not held inactive by this holder.
        prefabs.gameObject.SetActive(false);
        GameObject shark = prefab<Shark, BoxCollider2D>("Shark", prefabs, blank);
        shark.AddComponent<AudioSource>();
        Shark sharkScript = shark.GetComponent<Shark>();
        sharkScript.slap = new AudioClip { name = "slap" };
        sharkScript.snootCollider = child("Snout", shark.transform).AddComponent<BoxCollider2D>();
        // The snout collider sits 0.35 units along the shark's local x axis and is 0.3 by 0.5 in
        // size.
        sharkScript.snootCollider.offset = new Vector2(0.35f, 0f);
        sharkScript.snootCollider.size = new Vector2(0.3f, 0.5f);
        sharkScript.stun = child("Stun", shark.transform);
        sharkScript.stun.SetActive(false);
        GameObject mine = prefab<Mine, BoxCollider2D>("Mine", prefabs, blank);
        GameObject bar = child("Bar", mine.transform);
        bar.SetActive(false);
        // Instantiate points copied fields that lead inside the hierarchy at the copies, so each
        // mine clone drives its own progress bar, which starts hidden under Bar.
        mine.GetComponent<Mine>().progressBar = child("Progress", bar.transform).transform;
        // The spawner gets five prefabs in this order.
        spawner.enemyPrefabs = new[]
        {
            shark,
            prefab<Pufferfish, CircleCollider2D>("Pufferfish", prefabs, blank),
            prefab<Jellyfish, BoxCollider2D>("Jellyfish", prefabs, blank),
            mine,
            prefab<Lifeguard, BoxCollider2D>("Lifeguard", prefabs, blank)
        };

        input.cursor = new GameObject("Cursor");
        input.cursor.AddComponent<Image>();
        // The cursor starts at the screen centre, where Input's pointer also starts.
        input.cursor.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f);
        // Index i of each of these three arrays is ToolType i; Program.show assumes five slots.
        input.toolTextures = new Sprite[5];
        input.toolUIElements = new GameObject[5];
        input.toolUIElementImages = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            input.toolTextures[i] = new Sprite { name = ((ToolType)i).ToString() };
            input.toolUIElements[i] = new GameObject("Tool " + (i + 1));
            input.toolUIElementImages[i] = input.toolUIElements[i].AddComponent<Image>();
        }
        // The no-defeat text and the menu both start hidden.
        input.noDefeatText = new GameObject("NoDefeatText");
        input.noDefeatText.SetActive(false);
        input.mainMenu = new GameObject("MainMenu");
        input.mainMenu.SetActive(false);
        // Preferences live on the menu, whose child QuitButton is clickable only while the menu is
        // shown.
        PlayerPreferences preferences = input.mainMenu.AddComponent<PlayerPreferences>();

        // The story text and the restart, start and new-game buttons are children of the story
        // container, so the buttons are clickable only while both it and they are active.
        stage.storyContainer = new GameObject("Story").transform;
        stage.storyText = child("StoryText", stage.storyContainer).AddComponent<Text>();
        stage.restartButton = child("RestartButton", stage.storyContainer);
        stage.startButton = child("StartButton", stage.storyContainer);
        stage.newGameButton = child("NewGameButton", stage.storyContainer);
        scene.buttons["restart"] = (stage.restartButton, stage.restartStage);
        scene.buttons["start"] = (stage.startButton, stage.StageGame);
        // New game goes to stage 1 through changeStage.
        scene.buttons["newgame"] = (stage.newGameButton, () => stage.changeStage(1));
        scene.buttons["quit"] = (child("QuitButton", input.mainMenu.transform), preferences.QuitGame);
        return scene;
    }

    /// <summary>Clicks a button on screen; false when the button isn't there.</summary>
    public bool click(string name)
    {
        // Unknown names and inactive buttons both give false, without running the action.
        if (!buttons.TryGetValue(name, out var binding) || !binding.button.activeInHierarchy)
            return false;
        binding.onClick();
        return true;
    }

    /// <summary>
    /// Recomputed on each read from the buttons' current activeInHierarchy.
    /// </summary>
    public IEnumerable<string> buttonsOnScreen => buttons.Where(b => b.Value.button.activeInHierarchy).Select(b => b.Key);

    static GameObject child(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        // With worldPositionStays false the new object's local position stays at zero under its
        // parent.
        obj.transform.SetParent(parent, false);
        return obj;
    }

    /// <summary>
    /// Builds an enemy prefab under the holder: the shared sprite, a collider of type TCollider and
    /// the TEnemy script.
    /// </summary>
    static GameObject prefab<TEnemy, TCollider>(string name, Transform holder, Sprite art) where TEnemy : Enemy, new() where TCollider : Collider2D, new()
    {
        GameObject obj = child(name, holder);
        obj.AddComponent<SpriteRenderer>().sprite = art;
        obj.AddComponent<TCollider>();
        obj.AddComponent<TEnemy>();
        return obj;
    }
}
