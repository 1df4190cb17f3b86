/*
 * Fills UI labels from per-language string arrays indexed by OM.LanguageNumber. Static labels are
 * set in Start and again through LanguageCheck when OptionManager switches language. Score, best
 * score, coins and level are rewritten every frame in Update. Every array needs an entry for each
 * LanguageNumber in use, which is 0 and 1 under the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
    public GameManager GM;
    public OptionManager OM;

    [Space(30)]
    public Text SettingText;
    public string[] SettingStr;

    [Space(30)]
    public Text PauseText;
    public string[] PauseStr;

    [Space(30)]
    public Text[] MusicText;
    public string[] MusicStr;

    [Space(30)]
    public Text[] SFXText;
    public string[] SFXStr;

    [Space(30)]
    public Text LanguageText;
    public string[] LanguageStr;

    [Space(30)]
    public Text HomeText;
    public string[] HomeStr;

    [Space(30)]
    public Text OverText;
    public string[] OverStr;

    [Space(30)]
    public Text ScoreText;
    public string[] ScoreStr;

    [Space(30)]
    public Text BestScoreText;
    public Text MainBestScoreText;
    public string[] BestScoreStr;

    [Space(30)]
    public Text CoinText;
    public string[] CoinStr;

    [Space(30)]
    public Text LevelText;
    public string[] LevelStr;

    private void Start()
    {
        LanguageCheck();
    }

    private void Update()
    {
        // The format groups digits in threes with the culture's separator, e.g. 1234567 gives
        // "1,234,567"; the final 0 placeholder makes a score of 0 print "0" instead of blank.
        ScoreText.text = ScoreStr[OM.LanguageNumber] + "\n" +
            string.Format("{0:###,###,##0}", GM.Score); // ,를 찍어줌 ... 3자리씩

        BestScoreText.text = BestScoreStr[OM.LanguageNumber] + "\n" +
            string.Format("{0:###,###,##0}", GM.BestScore); // 3자리씩 "," 찍기

        MainBestScoreText.text = BestScoreStr[OM.LanguageNumber] + "\n" +
            string.Format("{0:###,###,##0}", GM.BestScore); // 3자리씩 "," 찍기

        CoinText.text = CoinStr[OM.LanguageNumber] + "\n" +
            string.Format("{0:###,###,##0}", GM.pCoin); // 3자리씩 "," 찍기

        // The number comes before the localized suffix, e.g. level 3 gives "3" followed by
        // LevelStr.
        LevelText.text = GM.LifeLevel + LevelStr[OM.LanguageNumber];
    }

    // 언어 체크 함수
    public void LanguageCheck()
    {
        SettingText.text = SettingStr[OM.LanguageNumber];
        PauseText.text = PauseStr[OM.LanguageNumber];

        // The music and SFX labels each have two Text copies, and both get the same string.
        MusicText[0].text = MusicStr[OM.LanguageNumber];
        MusicText[1].text = MusicStr[OM.LanguageNumber];
        SFXText[0].text = SFXStr[OM.LanguageNumber];
        SFXText[1].text = SFXStr[OM.LanguageNumber];
        LanguageText.text = LanguageStr[OM.LanguageNumber];

        HomeText.text = HomeStr[OM.LanguageNumber];

        OverText.text = OverStr[OM.LanguageNumber];
    }
}
