/*
 * Holds the store unlocks and upgrade levels as properties and persists them in PlayerPrefs under
 * StoreData as a JSON string. Awake registers the static Instance and, when a saved string exists,
 * parses it into the properties and writes it straight back. With nothing saved, the field
 * defaults stand: false, zero and one life. Setters change only memory, so a change persists only
 * after SaveStoreData, which rebuilds the text from the current properties through SetJson, parses
 * it and stores its serialized form.
 */
using UnityEngine;
using SimpleJSON;

public class StoreData : MonoBehaviour 
{
	public static StoreData Instance { get; private set; }
	
	void Awake () 
	{
		Instance = this;
		
		// Builds defaultData from the field defaults; the load below reads only the saved string.
		SetJson();
		if(PlayerPrefs.GetString("StoreData") != string.Empty)
		{
			// Each key is read back with AsBool or AsInt from the quoted text that SetJson wrote.
			settingsData = JSON.Parse(PlayerPrefs.GetString("StoreData"));       
			EndlessModeOpen = settingsData["EndlessModeOpen"].AsBool;
			PunchUnlock = settingsData["PunchUnlock"].AsBool;
			KickUnlock = settingsData["KickUnlock"].AsBool;
			MegaPunchUnlock = settingsData["MegaPunchUnlock"].AsBool;
			MessiahChanceInBox = settingsData["MessiahChanceInBox"].AsBool;
			MessiahDuration = settingsData["MessiahDuration"].AsInt;
			MagnetDuration = settingsData["MagnetDuration"].AsInt;
			HandOfGodDuration = settingsData["HandOfGodDuration"].AsInt;
			TotalLives = settingsData["TotalLives"].AsInt;
			BoxAppearanceDuration = settingsData["BoxAppearanceDuration"].AsInt;
			
			// Writes the loaded values back in the format SetJson produces.
			SaveStoreData();
		}
	}
	
	private SimpleJSON.JSONNode settingsData;
	private string defaultData;
	
	//Private Variables
	private bool _endlessModeOpen;
	private bool _kickUnlock;
	private bool _messiahChanceInBox;
	private bool _punchUnlock;
	private bool _megaPunchUnlock;
	private int _magnetDuration;
	private int _messiahDuration;
	private int _handOfGodDuration;
	/// <summary>
	/// A first run with no saved data starts with one life.
	/// </summary>
	private int _totalLives = 1;
	private int _boxAppearanceDuration;

	//Endless Mode
	public bool EndlessModeOpen
    {
        get { return _endlessModeOpen; }
        set
        {
            _endlessModeOpen = value;
        }
    }
    
    //Kick Unlock
	public bool KickUnlock
    {
        get { return _kickUnlock; }
        set
        {
            _kickUnlock = value;
        }
    }
    
    //Messiah Chance
	public bool MessiahChanceInBox
    {
        get { return _messiahChanceInBox; }
        set
        {
            _messiahChanceInBox = value;
        }
    }
    
    //Punch Unlock
	public bool PunchUnlock
    {
        get { return _punchUnlock; }
        set
        {
            _punchUnlock = value;
        }
    }
    
    //MegaPunch Unlock
	public bool MegaPunchUnlock
    {
        get { return _megaPunchUnlock; }
        set
        {
            _megaPunchUnlock = value;
        }
    }
    
        //Start Magnet Duration
	public int MagnetDuration
    {
        get { return _magnetDuration; }
        set
        {
            _magnetDuration = value;
        }
    }
    
    public void AddMagnetDuration()
    {
    	// Capped here: 4 becomes 5 and 5 stays 5, while the property setter itself takes any
    	// value.
    	if(MagnetDuration < 5)
    	{
    		MagnetDuration = MagnetDuration + 1;
    	}
    }
    //End Magnet Duration
    
    //Start Messiah Duration
	public int MessiahDuration
    {
        get { return _messiahDuration; }
        set
        {
            _messiahDuration = value;
        }
    }
    
    public void AddMessiahDuration()
    {
    	if(MessiahDuration < 5)
    	{
    		MessiahDuration = MessiahDuration + 1;
    	}
    }
    //End Messiah Duration
    
    //Start HandOfGod Duration
	public int HandOfGodDuration
    {
        get { return _handOfGodDuration; }
        set
        {
            _handOfGodDuration = value;
        }
    }
    
    public void AddHandOfGodDuration()
    {
    	if(HandOfGodDuration < 5)
    	{
    		HandOfGodDuration = HandOfGodDuration + 1;
    	}
    }
    //End HandOfGod Duration
    
    	//Start TotalLives
	public int TotalLives
    {
        get { return _totalLives; }
        set
        {
            _totalLives = value;
        }
    }
    
    public void AddTotalLives()
    {
    	// Lives cap at 3, below the durations' cap of 5.
    	if(TotalLives < 3)
    	{
    		TotalLives = TotalLives + 1;
    	}
    }
    //End TotalLives
    
    //Start BoxAppearanceDuration
	public int BoxAppearanceDuration
    {
        get { return _boxAppearanceDuration; }
        set
        {
            _boxAppearanceDuration = value;
        }
    }
    
    public void AddBoxAppearanceDuration()
    {
    	if(BoxAppearanceDuration < 5)
    	{
    		BoxAppearanceDuration = BoxAppearanceDuration + 1;
    	}
    }
    //End BoxAppearanceDuration
    
	public void SaveStoreData()
	{
		// Must run before parsing, so the stored text reflects the current properties rather than
		// those from the last build.
		SetJson();
	
		settingsData = JSON.Parse(defaultData);
		PlayerPrefs.SetString("StoreData", settingsData.ToString());
	}
	
	private void SetJson()
	{
		// Every value sits in quotes: bools as True or False and ints as their decimal text.
		defaultData = "{\"EndlessModeOpen\": \"" + EndlessModeOpen + "\", \"PunchUnlock\": \"" + PunchUnlock + "\", \"KickUnlock\": \"" + KickUnlock + "\", \"MegaPunchUnlock\": \"" + MegaPunchUnlock + "\", \"MessiahChanceInBox\": \"" + MessiahChanceInBox + "\", \"MessiahDuration\": \"" + MessiahDuration + "\", \"MagnetDuration\": \"" + MagnetDuration + "\", \"HandOfGodDuration\": \"" + HandOfGodDuration + "\", \"TotalLives\": \"" + TotalLives + "\", \"BoxAppearanceDuration\": \"" + BoxAppearanceDuration + "\"}";
	}
}
