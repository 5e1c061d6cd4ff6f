/*
 * Level select button that shows a level's saved star rating and loads the level scene when
 * clicked.
 */
using UnityEngine;

[System.Serializable]
public class MenuLevelButtonScript : MonoBehaviour {

    public int level;

    public bool on;

    public int numStars;

	// Use this for initialization
	public virtual void Start () {
        // PlayerPrefs returns 0 for a level with no saved score.
        numStars = PlayerPrefs.GetInt("score_" + level);

        // Children must stay in this order: three stars, two trophies, the name label and the box.
        Transform star1 = transform.GetChild(0);
        Transform star2 = transform.GetChild(1);
        Transform star3 = transform.GetChild(2);
        Transform trophy1 = transform.GetChild(3);
        Transform trophy2 = transform.GetChild(4);
        Transform levelNameTransform = transform.GetChild(5);
        Transform levelBox = transform.GetChild(6);

        levelNameTransform.GetComponent<LevelNameScript>().changeLevelName(level);

        levelNameTransform.gameObject.SetActive(true);
        levelBox.gameObject.SetActive(true);

        // An unplayed level shows only the middle star; otherwise stars 1 and 3 show, plus a
        // trophy per extra star, so 2 stars show star1, star3 and trophy1.
        if(numStars == 0)
            star2.gameObject.SetActive(true);
        else
        {
            star1.gameObject.SetActive(true);
            star3.gameObject.SetActive(true);

            if(numStars > 1)
                trophy1.gameObject.SetActive(true);

            if(numStars > 2)
                trophy2.gameObject.SetActive(true);
        }
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void clicked()
    {
        Application.LoadLevel("Level_0");
        GameObject gameController = GameObject.Find("GameController");
        // The level number is written onto GameController, which is kept alive across the scene
        // load.
        gameController.GetComponent<GameControllerScript>().level = level;
        DontDestroyOnLoad(gameController);
    }
}
