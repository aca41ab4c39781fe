/*
 * Runs the stage loop. Each stage first shows its story text. StageGame then plays a tutorial wave
 * and a main wave from EnemySpawnController, and the stage number advances after both are cleared.
 * stageState is a shared flag: enemies read it to pause, and the stage coroutine waits on it,
 * though this class never sets CLEAR or PAUSE itself. Defeat can come from a lifeguard
 * interaction, from an enemy reaching the trigger zone, or from a mine hit. Each of these picks
 * the story text and then switches to the defeat screen with restart and new-game buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several controllers exist, the last one to wake is the one used.
    /// </summary>
    public static StageController instance;
    /// <summary>
    /// Selects both the story text and the waves the spawner creates. The story switch covers 1 to
    /// 5.
    /// </summary>
    public int stage = 1;
    /// <summary>
    /// STORY and DEFEAT show the story container, and GAME is set during play. This class only ever
    /// reads CLEAR and never touches PAUSE.
    /// </summary>
    public enum StageState
    {
        STORY,
        GAME,
        CLEAR,
        PAUSE,
        DEFEAT
    }

    public StageState stageState;
    public float stageTime;
    public Transform storyContainer;

    public GameObject restartButton;
    public GameObject startButton;
    public GameObject newGameButton;
    public Text storyText;
    /// <summary>
    /// When true, the private StageDefeat returns early and the stage keeps running. The public
    /// overloads have already replaced the text by then.
    /// </summary>
    public bool noDefeat;

    void Awake()
    {
        stageState = StageState.STORY;
        instance = this;
        noDefeat = false;
    }

    /// <summary>
    /// Arguments map to the restart, start and new-game buttons, in that order.
    /// </summary>
    void setButtons(bool restart, bool start, bool newGame)
    {
        restartButton.SetActive(restart);
        startButton.SetActive(start);
        newGameButton.SetActive(newGame);
    }

    void Start()
    {
        // Unity runs Start after every Awake in the loaded scene, so the input controller's
        // singleton used by StageStory is normally set by now.
        StageStory();
    }

    /// <summary>
    /// Jumps to stage i and rebuilds it through the same path as a restart.
    /// </summary>
    public void changeStage(int i)
    {
        stage = i;
        restartStage();
    }
    public void restartStage()
    {
        // Ends any running StageGameCoroutine, which would otherwise keep waiting for CLEAR after
        // a defeat.
        StopAllCoroutines();
        EnemySpawnController.instance.destroyAllEnemies();
        PlayerInputController.instance.showMainMenu(false);
        // The stage number is left unchanged, so the same stage's story is shown again.
        StageStory();
    }
    public void StageGame()
    {
        // Prevents two stage coroutines from running if StageGame is called twice.
        StopAllCoroutines();
        storyContainer.gameObject.SetActive(false);
        // The cursor is locked only during play and is released again on the story and defeat
        // screens.
        PlayerInputController.instance.changeCursorLockedState(true);
        StartCoroutine(StageGameCoroutine());
    }

    void StageStory()
    {
        // The story screen offers only the start button.
        setButtons(false, true, false);
        PlayerInputController.instance.changeCursorLockedState(false);
        PlayerInputController.instance.updateToolUIElements();
        stageState = StageState.STORY;
        storyContainer.gameObject.SetActive(true);
        // Uses the stage-number overload.
        setStageStoryText();
    }

    IEnumerator StageGameCoroutine()
    {
        stageState = StageState.GAME;
        // The spawner's clock is reset before each phase so that its timing starts from zero.
        EnemySpawnController.instance.stageTime = 0f;
        EnemySpawnController.instance.spawnTutorial(stage);

        // Polled once per frame. DEFEAT or PAUSE keeps it waiting, and only a CLEAR state or a
        // StopAllCoroutines call ends it.
        while (stageState != StageState.CLEAR)
        {
            yield return null;
        }

        // Must return to GAME here. Otherwise the CLEAR left by the tutorial would let the next
        // loop exit at once and skip the main wave.
        stageState = StageState.GAME;
        EnemySpawnController.instance.stageTime = 0f;
        EnemySpawnController.instance.spawnStage(stage);
        
        while (stageState != StageState.CLEAR)
        {
            yield return null;
        }
        // Advances only after both phases are cleared. Stage 6 and later have no story case, so
        // their text is empty.
        stage++;
        StageStory();
    }

    /// <summary>
    /// Lifeguard defeat, where the ending text depends on the tool used on it.
    /// </summary>
    public void StageDefeat(ToolType tool)
    {
        setStageStoryText(tool);
        StageDefeat();
    }

    /// <summary>
    /// Used by the girlfriend trigger zone, with the text chosen by the entering enemy's wave type.
    /// </summary>
    public void StageDefeat(EnemyType enemyType)
    {
        setStageStoryText(enemyType);
        StageDefeat();
    }

    /// <summary>
    /// A mine hit with the bat sets its text directly instead of going through a switch.
    /// </summary>
    public void StageDefeatByMine()
    {
        storyText.text = "In the heat of the moment, you swung your bat straight at a floating mine!\n\nWell, good thing it was a du-";
        StageDefeat();
    }
    void StageDefeat()
    {
        if (noDefeat)
            return;
        // The defeat screen offers restart and new game but not start.
        setButtons(true, false, true);
        // Clears the field so that no remaining enemy can trigger anything after the defeat.
        EnemySpawnController.instance.destroyAllEnemies();
        PlayerInputController.instance.changeCursorLockedState(false);
        stageState = StageState.DEFEAT;
        storyContainer.gameObject.SetActive(true);
    }

    void setStageStoryText(ToolType tool){
        // Defaults to empty, which is what the UI shows for any value without a case.
        string str = "";
        switch(tool)
        {
            // Reached when the lifeguard is clicked with the hand. Colour labels use Unity
            // rich-text tags in the Text component.
            case ToolType.HAND:
                str = "You put a hand on the lifeguard's back, intent on stopping him, when a new sensation took over your body. His slick, tough body was pure muscle. The otter stopped and turned around, looking at you first in surprise, gradually melting into intrigue.\n\n" +
                    "You touched him again, caressing his pecks, feeling the buldging, hot muscle underneath. Your breath quickened as you moved down to his chiseled abs. He in turn gently hoisted you up closer to himself, looking deeply into your eyes. You felt a connection, almost a primal urge driving you into his embrace.\n\n" +
                    "He carried you off back to shore, a gentle hulking brute over your tiny form. Your tail betrayed your feelings and your nouses touched in a shy nuzzle. You communicated without words as he took you to his cabin.\n\n" +
                    "Your ex-girlfriend watched this all unfold, unable to comprehend what just happened. But you hope she will understand.\n\n"+
                    "<color=magenta>GAY END</color>";                
                break;
            // Reached when the bat is held over the lifeguard.
            case ToolType.BASEBALL:
                str = "A swing and a hit! Unfortunately, either your noodles for arms weren't strong enough or his skull was too thick - he otter yelped in pain and grabbed you.\n\n"+
                    "You got dragged to shore and sat down while the police arrive. Assault charges were pressed and with so many witnesses it was a short trial. You had to pay a fine, were banned from the beach and had potential jail time if you ever assaulted anyone ever again.\n\n"+
                    "To make matters worse, your girlfriend was too embarrased to even deal with you. She dumped you on the spot, probably getting it on with the lifeguard now."+
                    "\n\n<color=red>BAD END</color>";
                break;
            // Reached on the first held frame of a tongs grab on the lifeguard.
            case ToolType.TONGS:
                str = "You took a firm hold on the lifeguard's patns and yanked. Otters are very slick and it took surprisingly little effort to expose to the world the effects of overindulgence in steroids.\n\n"+
                    "Utterly embarrased, the man sprinted into his cabin. You, on the other paw, got booed out of the beach by everyone there. Your confused girlfriend was mad with you for the rest of the day for spoiling the beach for her.\n\n"+
                    "<color=silver>NEUTRAL END</color>";
                break;
            // Reached on a held frame of the defuse tool on the lifeguard.
            case ToolType.DEFUSE:
                str = "At the nape of his neck, you spot a small hatch. with a push, it open and you are greeted with a mess of wires and lights. Body going on auto on this point, you cut the red wire, and the otter freezes, drifting lifelessly.\n\n"+
                    "Before you manage to do anything else a helicopter descends from the sky and you are grabbed by men in black. You are gagged, bound and blindfolded and you can feel several G's of acceleration slam your body.\n\n"+
                    "Your girlfriend is left, open-mouthed, on her floatie, watching your captors dissapear in the blink of an eye.\n\n"+
                    "<color=blue>??? END</color>";
                break;
            // Reached when the knife clicks the lifeguard.
            case ToolType.KNIFE:
                str = "You stab. The man yelps. You stab again.\n\n"+
                    "And again\n\n"+
                    "<color=brown>And again, and again.\n\n"+
                    "The water rusts from the blood of his sinking body. Shierks of horror surround you. The adrenaline pumps through your body and you can only hear static.</color>\n\n"+
                    "<color=maroon>You are quickly caught and disarmed. The trial is quick and decisive. You spend a couple of days on death row before your execution.\n\n" +
                    "On the day of the execution, the love of your life is there, horror twisting her features. The last thing you hear before millions of volts fry your brain is</color>\n\n"+
                    "<color=red>\"We can't be together anymore. I'm leaving you.\"\n\n"+
                    "HORRIBLE END</color>";
                break;
        }
        storyText.text = str;
    }
    void setStageStoryText()
    {
        // Empty for any stage number outside 1 to 5.
        string str = "";
        switch(stage)
        {
            // Stage 1 introduces sharks and hints that hitting the snout stops them, which matches
            // the shark's hand interaction.
            case 1:
                str = "Your hot girlfriend finally managed to drag you out to the beach. Seeing your clear discomfort around the muscular, handsome alpha males instantly swarming her, she reassured you that \"you are the only one for her\" while dragging you into the water.\n\n" + 
                "You pretty quickly tired yourself out, splashing in the warm water and making her look even hotter with the wet strands of hair and fur plastered flush against her body." + 
                "She told you she'd like to chill on the inflatable for a while and you agreed to catch some tan.\n\nAs you reached shore and took one last look at her, you spotted some weird ripples in the water."+ 
                " <color=red> SHARKS! </color> You called out to her, but she couldn't hear you! She had her yPods in, and was snoozing!\n\nToo timid to wake her up, you do the sensible thing and dive into the water, remembering that punching a shark's snout dissuades it from attacking. Good Luck!";
                break;
            // Stage 2 introduces the bat, which pufferfish respond to.
            case 2:
                str = "You have never been  so scared, proud and \"alpha\" in your life. Sharks defeated, you take a breather, and before you know it, your girlfriend drifted away!\n\n"+ 
                "You unglue your eyes from her shapely body, noticing a fishing ship sail nearby. They are hauling quite a big load it seems! but wait...\n\n"+ 
                "The fishermen, not noticing your careless girlfriend, start throwing away the <color=red>PUFFERFUSH</color> they don't need! You yell for them to stop, but they just laugh at you and start throwing the fish away faster!\n\n"+ 
                "There's no time to lose! You buy a baseball bat from a nearby souvenir shop and start swinging! And if it weren't bad enough already, the <color=red>SHARKS</color> are back for round 2!\n\n";
                break;
            // Stage 3 introduces tongs, the only tool that defeats jellyfish.
            case 3:
                str = "Jeering, the fishermen sail away, leaving you puffing and huffing with effort. Your tiredness is overtaking your timidness in disturbing your girlfriend's rest, but yet again she drifts away, further into sea...\n\n"+
                "Of course, straight into a school of <color=red>JELLYFISH</color>. Screeching in impotent anger, you swim towards shore and bee-line towards the nearest family making a grill. They just stare at you as you joink the tongs straight from the father's hands and rush to save the sexiest love of your life from horrible burns.\n\n"+
                "The <color=red>SHARKS</color> and <color=red>PUFFERFISH</color> have joined forced and are laying strategic siege around your girl, trying to block your approach!\n\n";
                break;
            case 4:
                // Stage 4 introduces the defuse kit used to clear mines.
                str = "You can barely keep your head above water. You call out to your girlfriend, choking on saltwater and trying to catch up to her floatie, now comandeered by the waves and winds.\n\n"+
                "Just when you thought the angry marine life was the worst of it, a massive submarine breached the surface and panicked sailors started screaming at you. It seems they were removing old wartime <color=red>MINES</color> from the bottom of the ocean, and now some of them are floating up.\n\n"+
                "Regretting all of your life decisions (well, maybe except the one that netted you the single hottest vixen on the face of the planet), you asked for one of the crew's defuse kit and read the instructions while paddling towards peril.\n\n"+
                "Sensing your waning strength, the <color=red>PUFFERSHARK COALITION</color> charged you in a desperate last attack, using <color=red>JELLYFISH</color> as cover!\n\n";
                break;
            case 5:
                // Stage 5 introduces the knife and the lifeguard, who ends the stage on any tool
                // interaction.
                str = "That's it. You resign yourself do drifting, hopefully in the same direction your girlfriend. Whatever gods are out there, they seem to have taken pity on you - she was finally drifting towards shore.\n\n"+
                "The lifeguard, who was thus far engaged in trying to impress all the ladies within eyesight, took notice of you and threw himself into the water, screaming for you not to panic and that he would save you. You sighed in relief...\n\n"+
                "... and he swam past you. He wasn't coming for you. He was coming for her.\n\nAdrenaline hit you like a truck and your muscles tensed. You gave chase. This was it. You would <b>not</b> have this tower of muscle claim credit for you saving your girlfriend for the past few hours. You unholstered the knife at your ankle (used for deep diving to save wilflife from nets) and charged the <color=red>LIFEGUARD</color>.";
                break;
        }
        storyText.text = str;
    }

    void setStageStoryText(EnemyType enemyType)
    {
        // Empty for any enemy type without a case.
        string str = "";
        switch (enemyType)
        {
            // Shown when a shark reaches the trigger zone.
            case EnemyType.SHARK:
                str = "One of the sharks made it past your defences! The beast approached your hapless girlfriend and bit into the floatie, popping it almost instantly.\n\n"+
                "Next thing you know, the 100kg shark launched into th eair, flying off into the horizon, your startled girlfriend screaming at the top of her lungs. She took a few seconds to get her bearings and wipe the wet hair off her face before looking at you. She looked quite angry.\n\n"+
                "You learned just how angry after she dragged you by the tail to shore and gave you a talking to in front of all the other beachgoers. If you weren't as wet as you were, you'd go up in flames of embarrasment. Why didn't you just wake her up?\n\n"+
                "<color=red>GAME OVER</color>";
                break;
            // Shown when a pufferfish reaches the trigger zone.
            case EnemyType.PUFFERFISH: 
                str = "A pufferfish rammed into the floatie, popping it, giving your gorgeous girlfriend a rude awakening by involuntary baptism.\n\n" +
                    "As pretty as she was, you learned just what kind of mouth she had on her as she raged while dragging you by the tail towards shore. \n\n" +
                    "She let off after a while, seeing you on the cusp of tears and made you promise you'd be more assertive next time, instead of trying to protect her with a freaking baseball bat.\n\n" +
                    "Even though she didn't seem mad, you could tell she wasn't going to let you forget this beach trip anytime soon\n\n"+
                    "<color=red>GAME OVER</color>";
                break;
            // Shown when a jellyfish reaches the trigger zone.
            case EnemyType.JELLYFISH:
                str = "A jellyfish brushed up against her leg and you managed to cover your ears just in time to avoid the brunt of the screech your girlfriend gave out.\n\n" +
                    "She quickly swam to shore and went straight for the lifeguard. The tall, muscle-bound otter was all too happy to tend to her burn, and you felt too intimidated to come anywhere close enough to hear them talk.\n\n" +
                    "Oh no. She was laughing, and then pointing at you! She gave you a nasty look and an eyeroll before going back to being all smiles with the alpha male. It was all over, you could feel it. With tears in your eyes you ran away and drove off to cry over a tub of ice cream home.\n\n" +
                    "<color=red>GAME OVER</color>";
                break;

            // Shown when a mine reaches the trigger zone.
            case EnemyType.MINE:
                str = "The mine bumped against the floatie, one of it's spikes popping it. Your startled girlfriend groped the body of the bomb on instinct, and you felt your heart sink.\n\n"+
                    "The sailors immediatelly rushed into action, swimming past your petrified form and quickly disarming the device before hauling your girl to shore and making sure she was safe.\n\n"+
                    "The realization of the fragility of life left you catatonic for the rest of the evening, and the next day, you left home before your girlfriend woke up. You became a tortured artist, wrote a book about the pointlessness of life and spent your remaining days under a bridge after no one bought it.\n\n"+
                    "<color=red>GAME OVER</color>.";
                break;
            // Shown when the lifeguard reaches the trigger zone. Unlike the other enemy cases,
            // this text ends on a good-ending label.
            case EnemyType.LIFEGUARD:
                str = "In one fluid motion, the lifeguard brushed your girl off her feet (or floatie). She giggled and leaned into the muscular man, still a bit drowsy.\n\n"+
                    "Your heart was halfway towards rock-bottom, when she finally tilted her glasses and looked at the otter. The lifeguard smiled. She smiled.\n\n"+
                    "You could swear her fist broke the sound barrier as it fed his teeth back to him, sending the man over the horizon. She spotted you, swam over and asked if you were alright. You couldn't be happier as she hoisted you out of the water, gave you a big ol' kiss and ranted about the creeps on the beach.\n\n"+
                    "You told her about your valiant effort of keeping her safe while she rested and she listened attentively. She promised to give her \"knight in shining armor\" an extra special treat once you're home, all the while pressing herself to your smaller body and peppering you with soft kisses.\n\n"+
                    "\"Actually, this beach sucks. Wanna just grab a burger and cash in your reward, darling?\" she asked, playing with your wer hair in a way that shot lighting up and down your body.\n\n"+
                    "Maybe you should go to the beach more often, huh?\n\n"+
                    "<color=green>GOOD ENDING</color>";
                break;
        }
        storyText.text = str;
    }
}
