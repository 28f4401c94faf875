/*
 * Shows only the interchanges that the saved level uses: Start hides every entry of interChanges,
 * then enableInterChangesWRTLevel turns on a subset chosen by the "Level" value in PlayerPrefs.
 */
using UnityEngine;

public class InterChangeManager : MonoBehaviour {

    public GameObject[] interChanges;

	void Start () {

	   int level=PlayerPrefs.GetInt("Level");

         // Everything is hidden first, so levels with no case of their own (0–3, 5, 7 and any
         // unlisted value) end with no interchange visible.
         for (int i = 0; i < interChanges.Length; i++) {
             interChanges[i].SetActive(false);
         }

		 enableInterChangesWRTLevel(level);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void enableInterChangesWRTLevel(int level){

        // The indexes are fixed per level: level 8 enables entries 1 and 2, and level 11 enables
        // entries 0 and 1, so the array needs at least three entries.
        switch (level) {
        case 0:
            break;
        case 1:
        case 2:
        case 3:
        case 5:
        case 7:
            break;
        case 4:
        case 6:
        case 13:
            interChanges[2].SetActive(true);
            break;
        case 9:
        case 10:
        case 12:
            interChanges[1].SetActive(true);
            break;
        case 8:
            interChanges[2].SetActive(true);
			interChanges[1].SetActive(true);
            break;

        case 11:
            interChanges[0].SetActive(true);            
            interChanges[1].SetActive(true);
            break;
        case 14:
        case 15:
            interChanges[1].SetActive(true);
            interChanges[2].SetActive(true);
            break;
        default :
            break;

        }

    }

	public void disableIndicator(){

	}

    /// <summary>
    /// Hides entry 6 for levels 1–5, 9, 10, 12 and 15 and leaves other levels untouched; unlike the
    /// enable path, it never activates anything.
    /// </summary>
    void disableInterChangesWRTlevel(int level){

        switch (level) {
        case 0:
            break;
        case 1:
            interChanges[6].SetActive(false);
            break;
        case 2:
            interChanges[6].SetActive(false);
            break;
        case 3:
			interChanges[6].SetActive(false);
			break;
        case 4:
			interChanges[6].SetActive(false);
			break;
        case 5:
			interChanges[6].SetActive(false);
			break;
        case 6:
            break;
        case 7:
            break;
        case 8:
            break;
        case 9:
			interChanges[6].SetActive(false);
			break;
        case 10:
			interChanges[6].SetActive(false);
			break;
        case 11:
            break;
        case 12:
			interChanges[6].SetActive(false);
			break;
        case 13:
            break;
        case 14:
            break;
        case 15:
			interChanges[6].SetActive(false);
			break;
        default :
            break;
        }
    }


}
