using UnityEngine;

public class GameMgr : Singleton<GameMgr>
{
    public Audios Audios;
    public Scenes Scenes;

    private GameMgr()
    {
    }

    // The engine starts the game here, on the boot scene's GameMgr object.
    private void Start()
    {
        Scenes.Init();
        Init();
    }

    /// <summary>
    /// Audio must be ready and the debug hooks set before the home scene opens.
    /// </summary>
    public void Init()
    {
        DBPatching();

        Audios.Init();

        // Receive callback when backdoor is authorized (CheatCode Validation Passed)
        TechMgr.Backdoor.onBackdoorAuthorizedDelegate += OnBackdoorAuthorizedDelegate;

        // Enable event listener to backdoor knob
        TechMgr.Backdoor.EnableKnob();

        // Look up the player's country
        DetectCountry();

        // Take player to HomeScene
        Scenes.GoToScene<HomeScene>();
    }

    private void DBPatching()
    {
        if (TechMgr.Datastore.GameDb.gameDbSchemaVersion == 0)
        {
        }
    }

    // When backdoor is authorized (CheatCode Validation Passed), inform GameMgr to do
    // anything to reflect state
    public void OnBackdoorAuthorizedDelegate()
    {
        TechMgr.Backdoor.AddTitle("[ GameMgr ]");
        TechMgr.Backdoor.AddButton("Test", () => { Debug.Log("Test"); });
    }

    private void DetectCountry()
    {
        // On failure nothing is logged and nothing else happens.
        TechMgr.Geoip.DetectCountry((isDetectSuccess, iso_code, geoname_id, Names) =>
        {
            if (isDetectSuccess)
            {
                Debug.Log("Country Code " + iso_code);
            }
        });
    }
}
