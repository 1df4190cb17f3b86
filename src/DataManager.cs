using UnityEngine;
using UnityEngine.UI;

// 게임씬이나 게임관련 오브젝트가 있는 씬에
// 이 스크립트를 넣어서 작동시켜주면 됨...

public class DataManager : MonoBehaviour
{
    public GameManager GM;
    public OptionManager OM;

    // 시작할 때 한번 실행하는 기능
    private void Start()
    {
    }

    #region Data 저장
    /// <summary>
    /// PlayerPrefs.Set* only buffers values, and Save writes them to disk. GameManager calls this
    /// every frame, so saved keys reach disk within a frame.
    /// </summary>
    public void DataSave()
    {
        PlayerPrefs.Save();
    }

    // 인수하나를 받아서 Save_BestScore에 들어오는 값을 Data_BestScore 에 저장해주는 기능
    public void BestScoreSave(int Save_BestScore)
    {
        PlayerPrefs.SetInt("Data_BestScore", Save_BestScore);
    }

    // 인수하나를 받아서 Save_pCoin에 들어오는 값을 Data_pCoin 에 저장해주는 기능
    public void CoinSave(int Save_pCoin)
    {
        PlayerPrefs.SetInt("Data_pCoin", Save_pCoin);
    }

    // 인수 3개를 받아서 들어오는 값을 Int 형으로 변환해서 세이브해줌(true는 0, false는 1)
    public void OptionSave(bool Save_ToggleMusic, bool Save_ToggleSFX, int Save_LanguageNumber)
    {
        // Toggles are stored inverted (on is 0, off is 1). A key that was never saved reads back
        // as 0 and so loads as on.
        if (Save_ToggleMusic)
        {
            PlayerPrefs.SetInt("Data_ToggleMusic", 0);
        }
        else if (!Save_ToggleMusic)
        {
            PlayerPrefs.SetInt("Data_ToggleMusic", 1);
        }

        if (Save_ToggleSFX)
        {
            PlayerPrefs.SetInt("Data_ToggleSFX", 0);
        }
        else if (!Save_ToggleSFX)
        {
            PlayerPrefs.SetInt("Data_ToggleSFX", 1);
        }

        PlayerPrefs.SetInt("Data_LanguageNumber", Save_LanguageNumber);
    }
    #endregion

    #region Data 불러오기
    // 인수 없이 그냥 부를 수 있는 기능인데 Data_BestScore(Key) 에 저장된 값을 불러와서 BestScore에 담음
    public void BestScoreLoad()
    {
        // A missing key reads as 0, so a first run starts with best score 0.
        GM.BestScore = PlayerPrefs.GetInt("Data_BestScore");
    }

    // 위와 같은기능
    public void CoinLoad()
    {
        GM.pCoin = PlayerPrefs.GetInt("Data_pCoin");
    }

    // 저장된 값은 int인지라 bool로 변환하면서 불러와야함.
    // 인수없이 그냥 부를 수 있는 기능이고...
    // Data_ToggleMusic(Key) 에 저장된 (0 or 1 중에) 값을 불러와서 mtgNum에 담음.
    // 0이면 true, 1이면 false로 바꿔서 ToggleMusic에 담음.
    public void OptionLoad()
    {
        int mtgNum;
        mtgNum = PlayerPrefs.GetInt("Data_ToggleMusic");
        int sfxNum;
        sfxNum = PlayerPrefs.GetInt("Data_ToggleSFX");

        // A stored value other than 0 or 1 leaves the toggle at its current value.
        if (mtgNum == 0)
        {
            OM.ToggleMusic = true;
        }
        else if (mtgNum == 1)
        {
            OM.ToggleMusic = false;
        }

        if (sfxNum == 0)
        {
            OM.ToggleSFX = true;
        }
        else if (sfxNum == 1)
        {
            OM.ToggleSFX = false;
        }

        // If never saved, this defaults to 0. Other scripts use it as an array index, so it must
        // stay 0 or 1.
        OM.LanguageNumber = PlayerPrefs.GetInt("Data_LanguageNumber");
    }
    #endregion
}
