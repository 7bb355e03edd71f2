/*
 * Keeps a pool of level indices and refills it in difficulty tiers as cleared levels are removed.
 * A new game resets the pool to level 0 plus tutorial levels 1–4, and collecting a clock removes
 * its level through "remove level from list". Whenever Update sees two or fewer entries,
 * floorSelect advances one tier: first 5–10, then 11–20, then every index 5–40 on each later
 * refill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FloorManager : MonoBehaviour {

    public GameObject Floor0Exit;
	private int levelClearCount;
    public List<int> availableLevels;
    private int difficultyState;
    // Use this for initialization
    void Start () {
        availableLevels.Add(0);
        if(Floor0Exit == null)
            Floor0Exit = GameObject.FindWithTag("Floor0Exit");
        Messenger.AddListener("add starting levels",StartGame);
		Messenger.AddListener("level cleared",levelClearUp);
		Messenger.AddListener<int>("remove level from list",removeLevel);
	}
	void levelClearUp()
	{
		levelClearCount++;
	}
	void removeLevel(int levelNo)
	{
		// The last tier re-adds every index, including ones still in the pool, and Remove only
		// drops the first match, so the duplicates go first.
		removeDuplicates();
		availableLevels.Remove(levelNo);
		availableLevels.TrimExcess();
	}
	void removeDuplicates()
	{
		availableLevels = availableLevels.Distinct().ToList();
	}
    void StartGame()
    {
        availableLevels.Clear();
		levelClearCount = 0;
        difficultyState = 0;
        availableLevels.Add(0);
    	addTutorial();
    }
    
    void floorSelect()
    {
		// Tier 0 adds nothing and only moves on, so the easy levels arrive one frame later, on the
		// next Update that still sees two or fewer entries.
		if(difficultyState == 0)
		{
			difficultyState = 1;
		}
		else if(difficultyState == 1)
		{
			difficultyState = 2;
		    addEasy();
		}
		else if(difficultyState == 2)    
		{
			addMedium();
			difficultyState = 3;
		}
		else
		{
			addEasy();
			addMedium();
			addHard();
		}
    }
    void addTutorial()
    {
		for(int i = 1;i <= 4;i++)

				availableLevels.Add(i);
    }
    void addEasy()
    {
        for(int i = 5;i <= 10;i++)

                availableLevels.Add(i);

    }
    void addMedium()
    {
        for(int i = 11;i <= 20;i++)

                availableLevels.Add(i);

    }
    void addHard()
    {
        for(int i = 21;i <= 40;i++)

                availableLevels.Add(i);

    }
    // Update is called once per frame
    void Update () {

        if(availableLevels.Count <= 2)
            floorSelect();
	}
}
