/*
 * Reads a saved campaign-two progress count in Awake, then in Start shows that many unlocked
 * objects in order and hides their locked counterparts, while the remaining slots show locked.
 */
using UnityEngine;

public class Campaign2_Unlock : MonoBehaviour {
    public GameObject[] locked;
    public GameObject[] unlocked;
    public int unlockedCount;


    void Awake()
    {
        // A missing key reads as 0, so first play stores 1 and the first entry starts unlocked.
        if (PlayerPrefs.GetInt("campaign2Completed") == 0)
        {
            PlayerPrefs.SetInt("campaign2Completed", 1);
        }
        unlockedCount = PlayerPrefs.GetInt("campaign2Completed");
    }
	void Start () {


        // Both arrays need at least ten elements; a count of 3 unlocks indices 0–2 and locks 3–9.
        for (int i = 1; i <= 10; i++)
        {
            if (i <= unlockedCount)
            {
                unlocked[i - 1].SetActive(true);
                locked[i - 1].SetActive(false);
            }
            else
            {
                unlocked[i - 1].SetActive(false);
                locked[i - 1].SetActive(true);
            }
        }

	}
}
