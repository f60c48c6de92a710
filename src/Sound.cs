/*
 * Loads a fixed set of audio clips from the Resources folder and exposes one public method per
 * game event, each playing a clip through the AudioSource on the same GameObject. Awake publishes
 * the component through a static property, so other scripts call Sound.Instance.PlayAudioX().
 * Clips are assigned in Start, which runs after Awake, so a play method called before this
 * component's Start sees unassigned fields. Every play method first reads
 * GameSettings.Instance.Music and returns silently when it is false, so that one flag mutes all
 * effects here, not only music.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

    /// <summary>
    /// Clip fields that Start fills from Resources; a field stays null when no AudioClip exists at
    /// its path.
    /// </summary>
    private AudioClip Hala;
    private AudioClip Book;
    private AudioClip Goim;
    private AudioClip Haloshes;
    private AudioClip Kruv;
    private AudioClip Slide;
    private AudioClip GoButton;
    private AudioClip PlayerAudioBg;
    private AudioClip Land;
    private AudioClip Break;
    private AudioClip PopUp;
    private AudioClip Pig;
    private AudioClip TimeMachine;
    private AudioClip MessiahMode;
    private AudioClip Punch;
    private AudioClip Drek;
    private AudioClip Gevalt;
    private AudioClip Sheigez;
    private AudioClip Stumble;
    private AudioClip OyVey;
    private AudioClip MazalTov;
    private AudioClip DeadLevel;
    private AudioClip EndLevel;
    private AudioClip PunchToFloor;
    private AudioClip Bomb;
    private AudioClip HighScore;
    private AudioClip HandOfGod;
    private AudioClip AngelOfBooks;
    private AudioClip AngelOfBooksBg;
    private AudioClip BuyBooks;
    private AudioClip BuyWithBooks;


    /// <summary>
    /// Awake overwrites this, so if a second Sound component wakes later it replaces the first
    /// without any check.
    /// </summary>
    public static Sound Instance {
        get;
        private set;
    }

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Paths are relative to a Resources folder and omit the file extension; Resources.Load returns
    /// null for a path with no matching AudioClip.
    /// </summary>
    void Start() {
        // The Hala field is loaded from the Kosher asset, so the field name and the asset name
        // differ here.
        Hala = Resources.Load<AudioClip>("Sound/Kosher");
        Book = Resources.Load<AudioClip>("Sound/Book");
        Goim = Resources.Load<AudioClip>("Sound/Goim");
        Haloshes = Resources.Load<AudioClip>("Sound/Haloshes");
        Kruv = Resources.Load<AudioClip>("Sound/Kruv");
        Slide = Resources.Load<AudioClip>("Sound/Slide");
        // GoButton is the clip that PlayAudioClick plays.
        GoButton = Resources.Load<AudioClip>("Sound/Click");
        Land = Resources.Load<AudioClip>("Sound/Land");
        Break = Resources.Load<AudioClip>("Sound/Break");
        PopUp = Resources.Load<AudioClip>("Sound/Popup");
        Pig = Resources.Load<AudioClip>("Sound/Pig");
        TimeMachine = Resources.Load<AudioClip>("Sound/TimeMachine");
        MessiahMode = Resources.Load<AudioClip>("Sound/MessiahMode");
        Punch = Resources.Load<AudioClip>("Sound/Punch");
        Drek = Resources.Load<AudioClip>("Sound/Drek");
        Gevalt = Resources.Load<AudioClip>("Sound/Gevalt");
        Sheigez = Resources.Load<AudioClip>("Sound/Sheigez");
        Stumble = Resources.Load<AudioClip>("Sound/Stumble");
        OyVey = Resources.Load<AudioClip>("Sound/OyVey");
        MazalTov = Resources.Load<AudioClip>("Sound/MazalTov");
        HandOfGod = Resources.Load<AudioClip>("Sound/HandOfGod");
        AngelOfBooks = Resources.Load<AudioClip>("Sound/AngelOfBooks");
        DeadLevel = Resources.Load<AudioClip>("Sound/DeadLevel");
        EndLevel = Resources.Load<AudioClip>("Sound/EndLevel");
        PunchToFloor = Resources.Load<AudioClip>("Sound/PunchToFloor");
        Bomb = Resources.Load<AudioClip>("Sound/Bomb");
        HighScore = Resources.Load<AudioClip>("Sound/HighScore");
        BuyBooks = Resources.Load<AudioClip>("Sound/BuyStore");
        BuyWithBooks = Resources.Load<AudioClip>("Sound/BuyStore");
    }
    /// <summary>
    /// Uses the legacy audio shortcut to reach the AudioSource on this GameObject; PlayOneShot lets
    /// clips overlap instead of cutting off one that is still playing.
    /// </summary>
    public void PlayAudioBook () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Book);
    }
    
    
    public void PlayAudioHala () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        // A volume scale of 2 doubles this clip's loudness relative to the AudioSource volume.
        audio.PlayOneShot (Hala , 2);
    }
    
    public void PlayAudioGoim () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        // The punch always plays first, and one of four voice clips is layered on top of it.
        audio.PlayOneShot (Punch);
        // Random.value lies in 0..1 inclusive, so one branch always runs, each covering a quarter
        // of the range; for example, 0.6 is above 0.5 but not above 0.75, so Gevalt plays.
        float f = UnityEngine.Random.value;
        
        if (f <= 0.25f) {
            audio.PlayOneShot (Goim);
        } else if (f <= 0.5f) {
            audio.PlayOneShot(Drek);
        } else if (f <= 0.75f) {
            audio.PlayOneShot(Gevalt);
        } else if (f <= 1f) {
            audio.PlayOneShot(Sheigez);
        }
    }
    public void PlayAudioPunch () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Punch);
    }

    public void PlayAudioHaloshes() {

        if (!GameSettings.Instance.Music) {
            return;
        }

        audio.PlayOneShot(Haloshes);
    }
    
    public void PlayAudioKruv () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Kruv);
    }
    
    public void PlayAudioSlide () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Slide);
    }
    
    public void PlayAudioClick () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (GoButton);
    }
    
    
    public void PlayAudioLand () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot ( Land);
    }
    
    
    public void PlayAudioBreak () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Break);
    }
    
    
    public void PlayAudioPopUp () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (PopUp);
    }
    
    public void PlayAudioPig () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Pig);
    }
    
    public void PlayAudioTimeMachine () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (TimeMachine);
    }
    
    public void PlayAudioMessiahMode () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (MessiahMode);
    }
    
    
    public void PlayAudioStumble () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (Stumble);
    }
    
    public void PlayAudioOyVey () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (OyVey);
    }
    
    public void PlayAudioMazalTov () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (MazalTov);
    }
    
    public void PlayAudioHandOfGod () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (HandOfGod);
    }
    
    public void PlayAudioAngelOfBooks () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (AngelOfBooks);
    }
    
    public void PlayAudioBomb () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        // Scale 2, the same boost used for Hala and PunchToFloor.
        audio.PlayOneShot (Bomb,2);
    }
    public void PlayAudioHighScore () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        // Scale 3 is the highest volume scale used anywhere in this class.
        audio.PlayOneShot (HighScore,3);
    }
    
    public void PlayAudioDeadLevel () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (DeadLevel);
    }

    public void PlayAudioEndLevel () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (EndLevel);
    }

    public void PlayAudioPunchToFloor () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        // Scale 2 makes this louder than the plain PlayAudioPunch, which uses the default scale.
        audio.PlayOneShot (PunchToFloor, 2);
    }
    
    /// <summary>
    /// BuyBooks and BuyWithBooks are both loaded from Sound/BuyStore, so this method and
    /// PlayAudioBuyWithBooks produce the same sound.
    /// </summary>
    public void PlayAudioBuyBooks () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (BuyBooks);
    }
    public void PlayAudioBuyWithBooks () {
        
        if (!GameSettings.Instance.Music) {
            return;
        }
        
        audio.PlayOneShot (BuyWithBooks);
    }
}
