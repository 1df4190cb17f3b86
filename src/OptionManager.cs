/*
 * Holds the music, SFX and language settings. Update applies them every frame to icons and to
 * audio volumes on PlayerController and GameManager. Button handlers flip one setting and store
 * all three through DataManager.OptionSave; GameManager's per-frame DataSave flushes them to disk.
 * The language toggle also refreshes static labels before saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour
{
    public PlayerController PC;
    public GameManager GM;
    public DataManager DM;
    public LanguageManager LM;

    public bool ToggleMusic;
    public bool ToggleSFX;

    public int LanguageNumber;

    public Image[] MusicIcon;
    public Image[] SFXIcon;
    public Image LanguageIcon;

    public Sprite[] MusicIcons;
    public Sprite[] SFXIcons;
    public Sprite[] LanguageIcons;

    private void Update()
    {
        if (ToggleMusic)
        {
            // Sprite index 1 is the on state and index 0 the off state; both icon copies are
            // updated.
            MusicIcon[0].sprite = MusicIcons[1];
            MusicIcon[1].sprite = MusicIcons[1];
            // Volumes are reapplied every frame, so any volume set elsewhere is overwritten while
            // this component runs.
            PC.BGM.volume = 0.6F;
        }
        else if (!ToggleMusic)
        {
            MusicIcon[0].sprite = MusicIcons[0];
            MusicIcon[1].sprite = MusicIcons[0];
            PC.BGM.volume = 0F;
        }
        if (ToggleSFX)
        {
            SFXIcon[0].sprite = SFXIcons[1];
            SFXIcon[1].sprite = SFXIcons[1];
            PC.KickEffectSound.volume = 1.0F;
            PC.CoinEffectSound.volume = 0.3F;
            GM.GameOverEffectSound.volume = 0.8F;
        }
        else if (!ToggleSFX)
        {
            SFXIcon[0].sprite = SFXIcons[0];
            SFXIcon[1].sprite = SFXIcons[0];

            PC.KickEffectSound.volume = 0F;
            PC.CoinEffectSound.volume = 0F;
            GM.GameOverEffectSound.volume = 0F;
        }

        // LanguageNumber indexes LanguageIcons directly, so every language needs an icon.
        LanguageIcon.sprite = LanguageIcons[LanguageNumber];
    }

    #region Button
    public void MusicToggle()
    {
        if (ToggleMusic)
        {
            ToggleMusic = false;
        }
        else if (!ToggleMusic)
        {
            ToggleMusic = true;
        }

        OSave();
    }

    public void SFXToggle()
    {
        if (ToggleSFX)
        {
            ToggleSFX = false;
        }
        else if (!ToggleSFX)
        {
            ToggleSFX = true;
        }

        OSave();
    }

    public void LanguageNumberToggle()
    {
        // Only 0 and 1 swap; any other value, such as 2 loaded from PlayerPrefs, stays unchanged.
        if (LanguageNumber == 0)
        {
            LanguageNumber = 1;
        }
        else if (LanguageNumber == 1)
        {
            LanguageNumber = 0;
        }

        LM.LanguageCheck();
        
        OSave();
    }

    public void OSave()
    {
        // OptionSave stores on as 0 and off as 1, which OptionLoad reverses.
        DM.OptionSave(ToggleMusic, ToggleSFX, LanguageNumber);
    }
    #endregion
}
