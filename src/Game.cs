/*
 * Runs a horse race bet. A button handler picks the player's horse by array index and starts the
 * race. Update then gives each horse a finishing place as it reaches full track completion, and
 * the player's payout is the stake times a place multiplier, written back through BetScore. Each
 * finish starts the endtext coroutine, which sorts HorsesInfo by place and fills the FinishText
 * rows. OnGUI draws a progress strip scaled from a 480×800 layout, and Horse components read
 * IsStarted, so nothing moves until StartRace has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Static, so every Game instance shares one stake; it is set in Start and multiplied when the
    /// player's horse finishes.
    /// </summary>
    public static float PlayerCredits;
    /// <summary>
    /// Payout computed when the player's horse finishes; endtext shows it in FinishText[6].
    /// </summary>
    float PlayerWins;

    public GUIStyle MinimapItem;
    public GUIStyle MinimapBox;

    [Space(24f)]
    public AudioSource StartRaceAudio;

    public AudioSource HorsesNoiseAudio;
    public AudioSource EndRaceAudio;

    public ArrayList listtext = new ArrayList();

    [Space(24f)]
    public HorseInfo[] HorsesInfo;

    [System.Serializable]
    public class HorseInfo
    {
        public Horse HorseScripts;
    }

    public GameObject ButtonHorseOff;
    public GameObject TextOn;
    public GameObject Horse;
    public GameObject youWinText;
    public GameObject youWinTextSix;
    public GameObject buttoncollect;
    public Text[] FinishText;
    public CameraFollowHorse CameraFollowerScript;

    [Immutable]
    public bool IsStarted;

    [Immutable]
    public bool IsEnded;

    /// <summary>
    /// Next place number to hand out: it starts at 1 and grows by one per finished horse, so it
    /// always equals the finished count plus one.
    /// </summary>
    [HideInInspector]
    public int tmp = 1;
    private Horse playerHorse;

    BetScore betScore = new BetScore();

    /// <summary>
    /// Reference resolution that OnGUI scales from; all minimap geometry below is measured in these
    /// units.
    /// </summary>
    private float native_width = 480;
    private float native_height = 800;


    /// <summary>
    /// Load your score
    /// </summary>
    private void Start()
    {
        // In a bet game the stake comes from BetScore; otherwise a fixed 10 credits is used.
        if (BetScore.isBetGame == true)
        {
            PlayerCredits = betScore.getCoins();
        }
        else
        {
            PlayerCredits = 10f;
        }
    }

    /// <summary>
    /// Check win to add coins to player score
    /// </summary>
    private void Update()
    {
        foreach (HorseInfo horse in HorsesInfo)
        {
            // Place == int.MaxValue marks a horse not yet placed, so each finisher is numbered
            // once even though its completion stays at 1 on later frames.
            if (horse.HorseScripts.TrackCompletionPercentage >= 1 && horse.HorseScripts.Place == Int32.MaxValue)
            {
                horse.HorseScripts.Place = tmp;
                tmp++;
                this.TextOn.SetActive(true);
                // The coroutine runs up to its first wait at once, re-sorting HorsesInfo and
                // refreshing the results board on every finish.
                StartCoroutine(endtext());
                this.IsEnded = true;

                if (horse.HorseScripts.Equals(playerHorse))
                {
                    // Example: 10 credits with a 2nd-place finish gives 10 × 5 = 50.
                    PlayerWins = PlayerCredits * CheckMiltiplier(playerHorse.Place);
                    this.EndRaceAudio.Play();
                    this.HorsesNoiseAudio.Stop();
                    betScore.setCoins(PlayerWins);
                    Debug.Log(betScore.getCoins());
                }
            }
        }
    }


    /// <summary>
    /// Index i selects the player's horse in HorsesInfo in its current order; the six button
    /// handlers below pass 0 through 5.
    /// </summary>
    private void StartRace(int i)
    {
        this.StartRaceAudio.Play();
        Horse.SetActive(true);
        this.HorsesNoiseAudio.Play();
        this.IsStarted = true;
        this.CameraFollowerScript.HorseTransform = HorsesInfo[i].HorseScripts.transform;
        playerHorse = HorsesInfo[i].HorseScripts;
        this.ButtonHorseOff.SetActive(false);
    }

    public void ButtonHorseBlue()
    {
        StartRace(0);
    }

    public void ButtonHorseCyan()
    {
        StartRace(1);
    }

    public void ButtonHorseGreen()
    {
        StartRace(2);
    }

    public void ButtonHorsePink()
    {
        StartRace(3);
    }

    public void ButtonHorseRed()
    {
        StartRace(4);
    }

    public void ButtonHorseYellow()
    {
        StartRace(5);
    }

    IEnumerator endtext()
    {
        // Sorts ascending by Place, so placed horses come first in finishing order and unplaced
        // ones (int.MaxValue) go to the end.
        Array.Sort(HorsesInfo, (horse1, horse2) => horse1.HorseScripts.Place.CompareTo(horse2.HorseScripts.Place));
        foreach (HorseInfo horse in HorsesInfo)
        {
            if (horse.HorseScripts.TrackCompletionPercentage >= 1)
            {
                // Example: Place 3 gives "3rd " followed by the horse's Name.
                string resultStr = horse.HorseScripts.Place.ToString() + getOrdinalSuffix(horse.HorseScripts.Place) + " " + horse.HorseScripts.Name;
                if (horse.HorseScripts.Place == 1)
                {
                    // The row index is Place minus one; the player's own horse is wrapped in a
                    // lime rich-text color tag.
                    FinishText[0].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }

                if (horse.HorseScripts.Place == 2)
                {
                    FinishText[1].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }

                if (horse.HorseScripts.Place == 3)
                {
                    FinishText[2].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }

                if (horse.HorseScripts.Place == 4)
                {
                    FinishText[3].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }

                if (horse.HorseScripts.Place == 5)
                {
                    FinishText[4].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }
                if (horse.HorseScripts.Place == 6)
                {
                    FinishText[5].text = horse.HorseScripts.Equals(playerHorse) ? "<color=lime>" + resultStr + "</color>" : resultStr;
                }

                if (horse.HorseScripts.Equals(playerHorse))
                {
                    // The seventh row holds the payout computed in Update, written only on the
                    // player's row.
                    FinishText[6].text = PlayerWins.ToString();
                }

                // Since tmp is the finished count plus one, with six horses this holds once five
                // have placed; the wait delays the win text and collect button by three seconds.
                if (tmp == HorsesInfo.Length)
                {
                    yield return new WaitForSeconds(3f);
                    TextOn.SetActive(false);
                    youWinText.SetActive(true);
                    buttoncollect.SetActive(true);
                }
            }
        }
    }

    private void OnGUI()
    {
        // Example: a 1080×1920 screen gives rx = 2.25 and ry = 2.4, so every rect below is drawn
        // in 480×800 units and stretched to fit.
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

        // The matrix is set before this check, but nothing is drawn until the race has started.
        if (!this.IsStarted)
        {
            return;
        }

        // The strip sits 2 units in from the edge and is 476 wide and 60 tall (7.5% of 800).
        GUI.BeginGroup(new Rect(2f, 2f, native_width - (2f * 2f), (native_height * 0.075f)), MinimapBox);
        float currentY = native_height * 0.005f;
        foreach (HorseInfo horseInfo in this.HorsesInfo)
        {
            // GUI colors are global state, so they are saved here and restored after each box;
            // otherwise one horse's tint would carry into the next.
            Color tmpGuiColor = GUI.color;
            Color tmpGuiBGColor = GUI.backgroundColor;
            Color tmpGuiContentColor = GUI.contentColor;

            GUI.color = horseInfo.HorseScripts.MinimapColor;
            GUI.backgroundColor = horseInfo.HorseScripts.MinimapColor;
            GUI.contentColor = horseInfo.HorseScripts.MinimapColor;

            // Marker side is (60 − 6 − 20) / horse count, e.g. 34 / 6 ≈ 5.67 for six horses;
            // markers stack vertically, each size + 4 below the last.
            float size = ((native_height * 0.075f) - (2f * 3f) - 20f) / this.HorsesInfo.Length;
            float left = native_width * 0.005f;
            float margins = left * 2f;
            // Completion 0 puts the marker at the left inset of 2.4, and completion 1 at 2.4 +
            // (480 − 4.8 − size − 6), which keeps it inside the strip.
            float x = left + ((native_width - margins - size - (3f + 3f)) * (horseInfo.HorseScripts.TrackCompletionPercentage));
            GUI.Box(new Rect(x, currentY, size, size), string.Empty, MinimapItem);

            currentY += (size + 4f);

            GUI.color = tmpGuiColor;
            GUI.backgroundColor = tmpGuiBGColor;
            GUI.contentColor = tmpGuiContentColor;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Places 1, 2 and 3 pay 10, 5 and 2 times the stake in either mode; any other place pays 0 in
    /// a bet game and 1 otherwise.
    /// </summary>
    public int CheckMiltiplier(int place)
    {
        int miltiplier;
        if (BetScore.isBetGame == true)
        {
            miltiplier = 0;
        }
        else
        {
            miltiplier = 1;
        }
        switch (place)
        {
            case 1:
                return 10;
            case 2:
                return 5;
            case 3:
                return 2;
            default:
                return miltiplier;
        }
    }


    public string getOrdinalSuffix(int num)
    {
        // The teen endings are tested first, so 11, 12, 13 and 111 get "th" rather than "st", "nd"
        // or "rd", while 21 still ends in 1 and gets "st".
        if (num.ToString().EndsWith("11")) return "th";
        if (num.ToString().EndsWith("12")) return "th";
        if (num.ToString().EndsWith("13")) return "th";
        if (num.ToString().EndsWith("1")) return "st";
        if (num.ToString().EndsWith("2")) return "nd";
        if (num.ToString().EndsWith("3")) return "rd";
        return "th";
    }

    public void Back()
    {
        SceneManager.LoadScene("BrilliantBingoScene");
    }
}
