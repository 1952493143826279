/*
 * Runs a single tap-to-roll dice round. Update waits for a tap inside the game area, clears old
 * dice and rolls two six-sided dice from the scene object named spawnPoint with a random force,
 * then plays the win sound once they settle. OnGUI scales drawing to a 480x800 design size and,
 * after the settle, shows the result and swaps the start text for the end text. Back saves that
 * result, restores normal gravity and loads another scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/**
 * Demo app.
**/
public class AppDemo : MonoBehaviour
{
    MemoryScore memoryScore = new MemoryScore();
    public Rect GameAreaRect;
    public GUISkin MainGUISkin;
    public GameObject endText;
    public GameObject startText;
    public Text scoreText;
    public Texture ScoreMultiplierTexture, TapHereTexture;
    public AudioSource WinAudio;
    public AudioSource RollAudio;
    /// <summary>
    /// Nothing in this class clears this flag, so it allows one roll per scene load.
    /// </summary>
    private bool diceRolledFlag = false;
    /// <summary>
    /// Set together with the roll and cleared after one play, so the win sound plays once per roll.
    /// </summary>
    private bool canPlayWinAudio = false;
    GameObject spawnPoint;

    void Start()
    {
        // Insets the tap area 30 pixels on each side; a 1080x1920 screen gives a 1020x1860 rect at
        // (30,30).
        GameAreaRect = new Rect(30, 30, Screen.width - 60, Screen.height - 60);
        Physics.gravity = new Vector3(0, -60, 0);
    }

    public string DieType = "d6-red-dots";

    string randomColor
    {
        get
        {
            string rc = "blue";
            // Convert.ToInt32 rounds, so the index runs from 0 to 6; a 6 matches no case and keeps
            // "blue".
            switch (Convert.ToInt32(UnityEngine.Random.value * 6))
            {
                case 0: rc = "red"; break;
                case 1: rc = "green"; break;
                case 2: rc = "blue"; break;
                case 3: rc = "yellow"; break;
                case 4: rc = "white"; break;
                case 5: rc = "black"; break;
            }
            return rc;
        }
    }

    // Portrait/landscape independent design resolution.
    float native_width = 480;
    float native_height = 800;

    void Update()
    {
        UpdateRoll();
    }

    Vector3 Force()
    {
        Vector3 start = spawnPoint.transform.position;
        Vector3 end = start + new Vector3(0, 0.75f + 48 * UnityEngine.Random.value, -6 - 8 * UnityEngine.Random.value);
        // Lerp with t = 1 returns end, so this is end's direction from the world origin times a
        // magnitude between -90 and -160, which flips it.
        return Vector3.Lerp(start, end, 1).normalized * (-90 - UnityEngine.Random.value * 70);
    }

    void UpdateRoll()
    {
        if (canPlayWinAudio && !Dice.rolling && WinAudio != null)
        {
            canPlayWinAudio = false;
            WinAudio.Play();
        }

        if (diceRolledFlag)
            return;

        // Looked up every frame until the roll, because Force and Dice.Roll both read its
        // position.
        spawnPoint = GameObject.Find("spawnPoint");

        if (Input.GetMouseButtonDown(0) 
            && PointInRect(GuiMousePosition(), GameAreaRect) 
            && !Dice.rolling)
        {
            diceRolledFlag = true;
            canPlayWinAudio = true;
            Dice.Clear();

            Dice.Roll("2d6", DieType, spawnPoint.transform.position, Force());
            if (RollAudio != null)
                RollAudio.Play();
        }
    }

    void OnGUI()
    {
        // A 960x1600 screen gives 2 and 2, so the GUI rects below are in 480x800 units.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;

        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

        if (ScoreMultiplierTexture != null)
        {
            GUI.Box(new Rect(
                native_width / 8, native_height - native_height / 8 - MainGUISkin.GetStyle(string.Empty).fixedHeight,
                native_width - native_width / 8 * 2, 0),
                string.Empty, MainGUISkin.GetStyle(string.Empty));
        }

        if (!Dice.rolling && !diceRolledFlag)
            GUI.Box(new Rect(
                native_width / 8, native_height - native_height / 2 - MainGUISkin.GetStyle("startBtn").fixedHeight / 2,
                native_width - native_width / 8 * 2, 0),
                string.Empty, MainGUISkin.GetStyle("startBtn"));

        if (diceRolledFlag && !Dice.rolling)
        {
            scoreText.text = Dice.Value(string.Empty).ToString();
            endText.SetActive(true);
            startText.SetActive(false);
        }
    }

    bool PointInRect(Vector2 p, Rect r) { return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax; }

    // Convert mouse to GUI-based coordinates.
    Vector2 GuiMousePosition()
    {
        Vector2 gp = Input.mousePosition;
        Vector3 vp = Camera.main.ScreenToViewportPoint(new Vector3(gp.x, gp.y, 0));
        // Screen y grows upward but GUI y grows downward, so y is flipped to match GameAreaRect.
        gp = new Vector2(vp.x * Camera.main.pixelWidth, (1 - vp.y) * Camera.main.pixelHeight);
        return gp;
    }

    public void Back()
    {
        memoryScore.setCoins(Dice.Value(string.Empty));
        // Undoes the stronger gravity that Start set.
        Physics.gravity = new Vector3(0, -9.81f, 0);
        SceneManager.LoadScene("BrilliantBingoScene");
    }
}
