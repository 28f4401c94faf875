/*
 * Sets up and checks the station objectives of the saved level. Start collects this object's
 * children as the station list in hierarchy order, then marks the level's stations as active and
 * last through their CheckTrainState, and subscribes to the check-in event. Update polls every
 * station each frame. Once each active station reports a train checked in, it stores a
 * level-complete result and loads the "Game Over" scene. The gameEnded flag makes that happen only
 * once.
 */
using UnityEngine;

public class Objectives : MonoBehaviour
{

    public GameObject[] stations;
    private bool gameEnded;

    void Start()
    {

        // The banner call runs unless the remove-ads preference is exactly 1; a missing key reads
        // as 0, so the call runs then too.
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
        {
            MoPubAds.hideBanner(true);
        }

        CheckTrainState.TrainCheckedInAtStation += TrainAtStationTrigger;
        // The array is rebuilt from the children here, replacing any stations assigned in the
        // inspector.
        stations = new GameObject[gameObject.transform.childCount];

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            stations[i] = gameObject.transform.GetChild(i).gameObject;
        }

        int level = PlayerPrefs.GetInt("Level");
        Debug.Log("Selected Level:" + level);
        setObjectivesForLevel(level);


    }


    // Update is called once per frame
    void Update()
    {
        if (!gameEnded)
        {

            int level = PlayerPrefs.GetInt("Level");

            //check for all stations if all trains reached properly
            bool levelComplete = true;
            // A station blocks completion only while it is active and has no train checked in;
            // inactive stations are ignored.
            for (int i = 0; i < stations.Length; i++)
            {
                if (stations[i].GetComponent<CheckTrainState>().stationIsActive == true && stations[i].GetComponent<CheckTrainState>().trainCheckedIn == false)
                {

                    levelComplete = false;

                }

            }
            // Level 0 activates no station, so the loop always reports completion for it; the
            // level>0 check keeps that from ending the game.
            if (levelComplete&&level>0)
            {
                Debug.Log("At Ending Level Selected Level:" + level);

                gameEnded = true;
                LevelComplete();
            }
        }
    }

    void OnDestroy()
    {
        // The event is static, so the handler is removed here to keep it from calling into a
        // destroyed object.
        CheckTrainState.TrainCheckedInAtStation -= TrainAtStationTrigger;
    }

    void TrainAtStationTrigger()
    {
        Debug.Log("TrainAtStationTrigger event triggered");
        
    }

    void LevelComplete()
    {

        Debug.Log("LevelCompleted");
		// The result is stored under the GameOver key and saved before the scene loads.
		PlayerPrefs.SetString("GameOver","LevelComplete");
		PlayerPrefs.Save();
		Application.LoadLevel("Game Over");

    }



    /// <summary>
    /// Station numbers are 1-based: number 2 maps to stations[1], so a level that names station 6
    /// needs at least six child objects.
    /// </summary>
    private void activateStationAsLastStation(int stationNumber)
    {
        setStationActiveAsLast(stations[stationNumber - 1]);
    }

    private void activateStation(int stationNumber)
    {
        setStationActive(stations[stationNumber - 1]);
    }

    private void setStationActive(GameObject station)
    {
        station.GetComponent<CheckTrainState>().setStationActive(true);
    }

    /// <summary>
    /// Marks the station active, which makes Update wait for a train there, and also marks it as
    /// last.
    /// </summary>
    private void setStationActiveAsLast(GameObject station)
    {
        station.GetComponent<CheckTrainState>().setStationActive(true);
        station.GetComponent<CheckTrainState>().setAsLastStation(true);
    }

    private void setObjectivesForLevel(int level)
    {

        // Each level lists the stations trains must reach, and every one is activated as a last
        // station; level 4, for example, activates stations[2] and stations[4]. Unlisted levels, 0
        // included, activate none.
        switch (level)
        {
            case 0:
                break;
            case 1:
                activateStationAsLastStation(2);
                break;
            case 2:
                activateStationAsLastStation(3);
                break;
            case 3:
                activateStationAsLastStation(2);
                activateStationAsLastStation(3);
                activateStationAsLastStation(4);
                break;


			case 4:
                activateStationAsLastStation(3);
                activateStationAsLastStation(5);
                break;


            case 5:
				activateStationAsLastStation(2);
				activateStationAsLastStation(4);
                break;
            case 6:
				activateStationAsLastStation(5);
				activateStationAsLastStation(3);
                activateStationAsLastStation(4);
                break;
			
			case 7:
				activateStationAsLastStation(4);
				activateStationAsLastStation(2);
				activateStationAsLastStation(3);
				break;
		 
		 
			 case 8:
				 activateStationAsLastStation(5);
				 activateStationAsLastStation(2);
				 activateStationAsLastStation(6);
				 break;
			 
			 case 9:
				 activateStationAsLastStation(6);
				 activateStationAsLastStation(1);
				 activateStationAsLastStation(2);
				 activateStationAsLastStation(4);
				 break;
			 case 10:
				 activateStationAsLastStation(3);
				 activateStationAsLastStation(6);
				 activateStationAsLastStation(2);
				 break;
			
			case 11:
				activateStationAsLastStation(4);
				activateStationAsLastStation(1);
				activateStationAsLastStation(2);
				activateStationAsLastStation(5);
				break;
			
			case 12:
				activateStationAsLastStation(3);
				activateStationAsLastStation(6);
				activateStationAsLastStation(2);
				break;

			case 13:
				activateStationAsLastStation(4);
				activateStationAsLastStation(1);
				activateStationAsLastStation(2);
				activateStationAsLastStation(5);
				break;

			case 14:
				activateStationAsLastStation(5);
				activateStationAsLastStation(4);
				activateStationAsLastStation(1);
				activateStationAsLastStation(6);
				break;

			case 15:
				activateStationAsLastStation(6);
				activateStationAsLastStation(5);
				activateStationAsLastStation(3);
				break;

            default:
                break;


        }
    }
}
