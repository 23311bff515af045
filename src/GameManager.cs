/*
 * Tracks the score and the win and game-over flags, and runs level flow: winning, game over,
 * restarting and leaving for the home scene. Start takes the player from GameContext and calls its
 * Init to prepare pools, so it relies on GameContext's Awake having run.
 */
using UnityEngine;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    private static GameManager instance = null;

    public tk2dTextMesh score;
    public bool isWin;
    public bool isGameOver;

    int currentScore;
    Player player;
    Transform cameraTransform;

    /// <summary>
    /// Like GameContext.Instance, it searches the scene on each access and creates a bare
    /// GameManager when none is found.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            instance = GameObject.FindObjectOfType<GameManager>();

            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }

            return instance;
        }
    }

    void Start()
    {
        player = GameContext.Instance.Player;
        GameContext.Instance.Init();
        SoundManager.Instance.playMusic("music_main");
        cameraTransform = FindObjectOfType<tk2dCamera>().transform;
    }

    public void AddScore(int addition)
    {

        // currentScore starts at 0 with each scene load; adding 100 and then 200 shows 300.
        currentScore += addition;

        UpdateScore(currentScore);
    }

    void UpdateScore(int score)
    {
        this.score.text = score.ToString();
    }

    static TweenCallback ch;

    public void Win()
    {
        isWin = true;
        // Lives for the next level are saved as 4 before the win popup is shown with the camera
        // transform.
        PrefManager.SaveCurrentLife(4);
        player.IsWin = true;
        TkWinPopup.Instance.Show(cameraTransform);
        SoundManager.Instance.playMusic("music_level_complete");
    }

    public void GameOver()
    {
        SoundManager.Instance.playMusic("music_game_over");
        //restart from the first level
        PrefManager.SaveCurrentLevel(1);
        PrefManager.ResetLife();
        Utils.ReloadCurrentScence();
    }

    public void GameRestart()
    {
        isWin = false;

        // Waits 2 seconds, then resets the saved state and loads the level scene for the saved
        // level number.
        DOTween.Sequence().AppendInterval(2).AppendCallback(
        () =>
        {
            PrefManager.StartingState(false);
            SoundManager.Instance.playMusic("music_main");
            Application.LoadLevel(Const.LEVEL_SCENE_NAME + PrefManager.GetCurrentLevel());
        });
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Const.HOME_SCENE_NAME);
        }
    }
}
