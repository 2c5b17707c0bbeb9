// Stand-in for the fighting-engine asset: its config of blank fighters, game modes, character
// and stage selection, the fighters' controls and the battle GUI. It records what it was asked
// and starts a plain fight; no fighting is simulated.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fighters are chosen on CharacterSelectionScreen, which fills UFE.config.player1Character and
/// then player2Character, so both must be set before StageSelectionScreen.TrySelectStage builds the
/// two fighters from their prefabs and the battle GUI, keeping player 1's ControlsScript in
/// ControlsScript.Share1. After that, DefaultBattleGUI copies player 1's gauge share onto its two
/// meters each frame; 50 of 100 gauge points fills each meter to 0.5.
/// </summary>
public enum GameMode { VersusMode, StoryMode, KnockoutMode, MapMode }

public enum SubStates { Resting, Stunned, Blocking }

namespace CharacterInfoEditor
{
    public enum AnimationType { Mecanim, Legacy }

    public class CharacterInfo
    {
        public string characterName;
        public GameObject characterPrefab;
        public AnimationClip selectionAnimation;
        public MoveSetData[] moves = { new MoveSetData() };
        public AnimationType animationType = AnimationType.Mecanim;
        public Avatar avatar;
        public bool applyRootMotion;
        public float lifePoints = 1000;
        public float maxGaugePoints = 100;
        public float currentGaugePoints;
    }

    public class MoveSetData { public BasicMoves basicMoves = new BasicMoves(); }
    public class BasicMoves { public BasicMoveInfo idle = new BasicMoveInfo(); }
    public class BasicMoveInfo { public AnimationClip clip1 = new AnimationClip(); }
}

public class GlobalInfo
{
    public CharacterInfoEditor.CharacterInfo[] characters;
    public CharacterInfoEditor.CharacterInfo player1Character;
    public CharacterInfoEditor.CharacterInfo player2Character;
}

public static class UFE
{
    public const int fighters = 28;
    public static GlobalInfo config = NewConfig();
    public static GameMode gameMode;
    public static bool timerPaused, storyModeOpened;
    static readonly bool[] cpu = new bool[3];

    // Stand-in only: a config of blank fighters, Fighter0 to Fighter27, each from its prefab
    // under Players/.
    public static GlobalInfo NewConfig()
    {
        GlobalInfo info = new GlobalInfo { characters = new CharacterInfoEditor.CharacterInfo[fighters] };
        for (int i = 0; i < fighters; i++)
            info.characters[i] = new CharacterInfoEditor.CharacterInfo { characterName = "Fighter" + i, characterPrefab = Resources.Load<GameObject>("Players/Fighter" + i) };
        return info;
    }

    public static void SetCPU(int player, bool cpuToggle) { cpu[player] = cpuToggle; }
    public static bool GetCPU(int player) { return cpu[player]; }
    public static void PauseTimer() { timerPaused = true; }

    public static void StartPlayerVersusCpu()
    {
        gameMode = GameMode.VersusMode;
        SetCPU(1, false);
        SetCPU(2, true);
        Debug.Log("UFE: player versus CPU");
    }

    public static void StartStoryModeOpeningScreen() { storyModeOpened = true; Debug.Log("UFE: story mode opening"); }

    public static CharacterInfoEditor.CharacterInfo[] GetVersusModeSelectableCharacters() { return (CharacterInfoEditor.CharacterInfo[])config.characters.Clone(); }
}

public class CharacterSelectionScreen : MonoBehaviour
{
    public CharacterInfoEditor.CharacterInfo[] selectableCharacters = UFE.config.characters;

    // Fills player 1 first, showing its preview tagged Player1, then player 2.
    public void TrySelectCharacter(int characterIndex)
    {
        CharacterInfoEditor.CharacterInfo character = selectableCharacters[characterIndex];
        if (UFE.config.player1Character == null)
        {
            UFE.config.player1Character = character;
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            GameObject preview = Instantiate(character.characterPrefab);
            preview.tag = "Player1";
        }
        else UFE.config.player2Character = character;
    }
}

public class StageSelectionScreen : MonoBehaviour
{
    // Starts the fight: the two fighters, named Player1 and Player2 with their controls, and
    // the battle GUI.
    public void TrySelectStage()
    {
        GameObject p1 = Instantiate(UFE.config.player1Character.characterPrefab);
        p1.name = "Player1";
        ControlsScript.Share1 = p1.AddComponent<ControlsScript>();
        GameObject p2 = Instantiate(UFE.config.player2Character.characterPrefab);
        p2.name = "Player2";
        p2.AddComponent<ControlsScript>();
        Instantiate(Resources.Load("Prefabs/BattleGUI"));
        Debug.Log("UFE: fight " + UFE.config.player1Character.characterName + " versus " + UFE.config.player2Character.characterName);
    }
}

public class ControlsScript : MonoBehaviour
{
    public static ControlsScript Share1;
    public SubStates currentSubState;
    public bool pinUpDeclined;
    public void DontPinUp() { pinUpDeclined = true; }
}

public class DefaultBattleGUI : MonoBehaviour
{
    public class PlayerGUI { public Image gaugeMeter, gaugeMeter2; }

    public static DefaultBattleGUI Share;
    public GameObject victories;
    public Image gaugeMeter, gaugeMeter2;
    public PlayerGUI player1GUI;

    void Awake()
    {
        Share = this;
        player1GUI = new PlayerGUI { gaugeMeter = gaugeMeter, gaugeMeter2 = gaugeMeter2 };
    }

    // Both of player 1's gauge meters show the share of its gauge that is full.
    void Update()
    {
        CharacterInfoEditor.CharacterInfo p1 = UFE.config.player1Character;
        if (p1 != null) player1GUI.gaugeMeter.fillAmount = player1GUI.gaugeMeter2.fillAmount = p1.currentGaugePoints / p1.maxGaugePoints;
    }
}
