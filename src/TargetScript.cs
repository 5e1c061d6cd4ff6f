/*
 * Runs one level: it builds the target shape from the flat target array, spawns the Current model
 * and the Blueprint editor, and moves through the Start, Build, Check and Gameover states,
 * reporting each one to the canvas. Dragging with the mouse turns the shape, with its tilt held
 * between 315 and 360 degrees. A check compares current against target in four turned readings. A
 * full match plays a spin, then scores the level, spawns stars and saves progress in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TargetScript : MonoBehaviour {
    public int level;

    public int height;

    public int length;

    public int width;

    public int rotSpeed = 10;

    /// <summary>
    /// Tilt about x in degrees, kept within 315 to 360 by Update.
    /// </summary>
    public float verticalRotation = 325;

    public int[] target;

    public Material[] cellMaterials;

    public Transform Cube;

    public Transform TargetCube;

    public GameObject Blueprint;

    public GameObject Current;

    public GameObject Star;
    
    public string LevelName;

    public GameObject CurrentObject;

    public GameObject BlueprintObject;

    public GameObject Canvas;

    public string gameState = "Start";

    private int score; // used for dynamic scoring, increases when there is a block

    /// <summary>
    /// Sum of scoreBlockConst over the non-zero target cells; it is the denominator of the star
    /// ratio.
    /// </summary>
    private int perfectScore;

    /// <summary>
    /// Number of returns to build after a check; it lowers the score.
    /// </summary>
    private int numChecks;

    public int scoreBlockConst;

    public int scoreTimeConst;

    public int scoreCheckConst = 1;

    /// <summary>
    /// One more than the largest value in target, found by initTarget.
    /// </summary>
    private int numColors;

    private bool firstTouch = true;

	// Use this for initialization
	public virtual void Start () {
        Canvas = GameObject.Find("Canvas");
        Canvas.GetComponent<LevelCanvasScript>().targetObject = gameObject;

        // Order matters: initTarget finds numColors and initCurrent creates CurrentObject, and
        // initBlueprint passes both on.
        initTarget();

        initCurrent();

        initBlueprint();

		// Hides current and blueprint, so the level opens on the target alone in the Start state.
		startLevel();
        Canvas.GetComponent<LevelCanvasScript>().changeGameState(gameState);
        Canvas.GetComponent<LevelCanvasScript>().timesChecked = numChecks;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        if(Input.GetMouseButton(0))
        {
            // The first frame of each press only clears firstTouch; turning starts on the next
            // frame.
            if(!firstTouch)
            {
                float mouseX = -Input.GetAxis("Mouse X");
                float mouseY = Input.GetAxis("Mouse Y");

                // The stronger axis wins: horizontal movement turns about world y without a limit,
                // and vertical movement tilts about x within the clamp.
                if(Mathf.Abs(mouseX) >= Mathf.Abs(mouseY))
                    transform.Rotate(new Vector3(0, mouseX*rotSpeed, 0), Space.World);
                else if(verticalRotation + mouseY*rotSpeed >= 360)
                {
                    transform.RotateAround(transform.position, new Vector3(1,0,0), 360 - verticalRotation);
                    verticalRotation = 360;
                }
                else if(verticalRotation + mouseY*rotSpeed <= 315)
                {
                    transform.RotateAround(transform.position, new Vector3(1,0,0), 315 - verticalRotation);
                    verticalRotation = 315;
                }
                else
                {
                    transform.RotateAround(transform.position, new Vector3(1,0,0), mouseY*rotSpeed);
                    verticalRotation = verticalRotation + mouseY*rotSpeed;
                }
            }
            else
            {
                firstTouch = false;
            }
        }
        else if(Input.GetMouseButtonUp(0))
            firstTouch = true;
	}

    public virtual void startLevel()
    {
        CurrentObject.SetActive(false);
        BlueprintObject.SetActive(false);
    }

    public virtual void initTarget()
    {
        for(int i = 0; i < height; i++)
        {
            for(int j = 0; j < length; j++)
            {

                for(int k = 0; k < width; k++)
                {
                    // The flat index is layer i, row j, column k; with length 3 and width 4, cell
                    // i 1, j 2, k 3 is 12 + 8 + 3 = 23.
                    int ind = target[i*length*width + j*width + k];
                    
                    // Both totals gain scoreBlockConst for each non-zero cell, so they start
                    // equal.
                    if(ind != 0)
                    {   
                        score += scoreBlockConst;
                        perfectScore += scoreBlockConst;
                    }

                    // Tracks the largest value: cells up to 2 give numColors 3, so colours 0, 1
                    // and 2 cycle.
                    if((target[i*length*width + j*width + k] + 1) > numColors)
                    {
                        numColors = target[i*length*width + j*width + k] + 1;
                    }
                    if(target[i*length*width + j*width + k] > 0)
                    {
                        // x is column k - width/2 and z is row j - length/2 with integer
                        // division, so the shape is centred on both axes.
                        Transform targetCube = (Transform)Instantiate(TargetCube, new Vector3(k-width/2,i,j-length/2), Quaternion.identity);
                        // The cell value indexes cellMaterials, so there must be a material for
                        // every value used.
                        targetCube.GetComponent<Renderer>().material = cellMaterials[target[i*length*width + j*width + k]];
                        targetCube.transform.parent = transform;
                    }
                }
            }
        }

        // Vertical placement depends on layer count: 1.3 for one layer, 0.4 for two, and -0.5 for
        // three or more.
        if(height == 1)
            transform.position = new Vector3(0, 1.3f, 18);
        else if(height == 2)
            transform.position = new Vector3(0, 0.4f, 18);
        else
            transform.position = new Vector3(0, -0.5f, 18);
        transform.localScale = new Vector3(2,2,2);
        // Applies the starting tilt, then turns the shape -45 degrees about world y.
        transform.eulerAngles = new Vector3(verticalRotation,0,0);
        transform.Rotate(new Vector3(0,-45,0), Space.World);
    }

    public virtual void initCurrent()
    {
        CurrentObject = (GameObject)Instantiate(Current, new Vector3(0, 0, 0), Quaternion.identity);
        CurrentObject.GetComponent<CurrentScript>().height = height;
        CurrentObject.GetComponent<CurrentScript>().width = width;
        CurrentObject.GetComponent<CurrentScript>().length = length;
        CurrentObject.GetComponent<CurrentScript>().rotSpeed = rotSpeed;
        CurrentObject.GetComponent<CurrentScript>().gameover = false;
        CurrentObject.GetComponent<CurrentScript>().verticalRotation = verticalRotation;
        // Current starts all zero, with one entry per cell in the same layer, row and column order
        // as target.
        CurrentObject.GetComponent<CurrentScript>().current = new int[height*width*length];
        CurrentObject.GetComponent<CurrentScript>().targetObject = gameObject;
    }

    public virtual void initBlueprint()
    {
        BlueprintObject = (GameObject)Instantiate(Blueprint, new Vector3(0,0,0), Quaternion.identity);
        BlueprintObject.GetComponent<BlueprintScript>().height = height;
        BlueprintObject.GetComponent<BlueprintScript>().width = width;
        BlueprintObject.GetComponent<BlueprintScript>().length = length;
        BlueprintObject.GetComponent<BlueprintScript>().numColors = numColors;
        BlueprintObject.GetComponent<BlueprintScript>().currentObject = CurrentObject;
        BlueprintObject.GetComponent<BlueprintScript>().targetObject = gameObject;
        BlueprintObject.GetComponent<BlueprintScript>().canvasObject = Canvas;
    }

    public virtual void BuildButtonPressed()
    {
        // Enters Build: the target is hidden and the current model and blueprint are shown.
        gameState = "Build";
        Canvas.GetComponent<LevelCanvasScript>().timesChecked = numChecks;
        Canvas.GetComponent<LevelCanvasScript>().changeGameState(gameState);
        gameObject.SetActive(false);
        CurrentObject.SetActive(true);
        BlueprintObject.SetActive(true);
    }

    public virtual void clearGridButtonPressed()
    {
        // Acts on the blueprint's first child, its main grid.
        BlueprintObject.transform.GetChild(0).GetComponent<MainGridScript>().clearGrid();
    }

    public virtual void clearAllGridsButtonPressed()
    {
        BlueprintObject.transform.GetChild(0).GetComponent<MainGridScript>().clearAllGrids();
    }

    public virtual void RestartLevelButtonPressed()
    {
        GameObject gameController = GameObject.Find("GameController");
        // The level is stored on GameController, which survives the reload of Level_0.
        gameController.GetComponent<GameControllerScript>().level = level;
        Application.LoadLevel("Level_0");
        DontDestroyOnLoad(gameController);
    }

    public virtual void ExitLevelButtonPressed()
    {
        Application.LoadLevel("Menu");
    }

    public virtual void ContinueButtonPressed()
    {
        Application.LoadLevel("Menu");
    }


    public virtual void checkButtonPressed()
    {
        int[] currentArray = CurrentObject.GetComponent<CurrentScript>().current;

        string res = "[" + currentArray[0];
        for(int i = 1; i < currentArray.Length; i++)
        {
            res = res + "," + currentArray[i];
        }
        res = res + "]";

        
        gameState = "Check";
        Canvas.GetComponent<LevelCanvasScript>().timesChecked = numChecks;
        Canvas.GetComponent<LevelCanvasScript>().changeGameState(gameState);
        gameObject.SetActive(true);
        // Copies the current model's tilt and orientation, so the target starts turned the same
        // way before the match turn below.
        verticalRotation = CurrentObject.GetComponent<CurrentScript>().verticalRotation;
        transform.eulerAngles = CurrentObject.transform.eulerAngles;
        if(height == 1)
            transform.position = new Vector3(0, -4.3f, 15);
        else if(height == 2)
            transform.position = new Vector3(0, -5.35f, 15);
        else
            transform.position = new Vector3(0, -6, 15);
        
        transform.localScale = new Vector3(1.5f,1.5f,1.5f);

        BlueprintObject.SetActive(false);

        int numMisses1 = numMissesOrientation1();
        int numMisses2 = numMissesOrientation2();
        int numMisses3 = numMissesOrientation3();
        int numMisses4 = numMissesOrientation4();

        // Ties go to the first reading in order 1 to 4; misses of 4, 0, 0 and 2 give 0 and pick
        // reading 2, so the target turns -90.
        int numMisses = Mathf.Min(new int[] {numMisses1, numMisses2, numMisses3, numMisses4});

        if(numMisses == numMisses1)
            transform.Rotate(new Vector3(0,0,0), Space.World);
        else if(numMisses == numMisses2)
            transform.Rotate(new Vector3(0,-90,0), Space.World);
        else if(numMisses == numMisses3)
            transform.Rotate(new Vector3(0,90,0), Space.World);
        else if(numMisses == numMisses4)
            transform.Rotate(new Vector3(0,180,0), Space.World);

        // Only a full match in some reading ends the level; otherwise the game stays in Check
        // until BuildAgainButtonPressed.
        if(numMisses == 0)
        {
            gameState = "Gameover";
            StartCoroutine("CheckWinAnimation");
            Canvas.GetComponent<LevelCanvasScript>().changeGameState(gameState);
            Canvas.GetComponent<LevelCanvasScript>().timesChecked = numChecks;
        }
    }

    public virtual void BuildAgainButtonPressed()
    {
        // Each return to build after a check adds one to numChecks, which lowers the score.
        numChecks += 1;
        gameState = "Build";
        Canvas.GetComponent<LevelCanvasScript>().timesChecked = numChecks;
        Canvas.GetComponent<LevelCanvasScript>().changeGameState(gameState);
        BlueprintObject.SetActive(true);
        gameObject.SetActive(false);
    }
    
    public virtual int calculateScore()
    {
        // The block score is scaled by the square root of 1/(checks+1), and the seconds since load
        // are taken from scoreTimeConst; with score 100, 3 checks, scoreTimeConst 60 and 20 s,
        // that is 100*0.5 + 40 = 90. The result replaces score.
        if(numChecks >= 0)
            score = (int)(score * Mathf.Sqrt(1f/(numChecks+1)) + (scoreTimeConst - Time.timeSinceLevelLoad));
        return score;
    }

    public virtual IEnumerator CheckWinAnimation()
    {
        // Turns the target and current 3 degrees a frame, pausing 0.1 s at each quarter turn; 360
        // is reached after 120 steps, and then winner runs.
        int rotAngle = 0;
        while(true)
        {
            rotAngle = rotAngle + 3;
            gameObject.transform.Rotate(new Vector3(0,3,0));
            CurrentObject.transform.Rotate(new Vector3(0,3,0));
            if(rotAngle == 90 || rotAngle == 180 || rotAngle == 270)
                yield return new WaitForSeconds(0.1f);
            else if(rotAngle == 360)
            {
                StopCoroutine("CheckWinAnimation");
                winner();
                yield break;
            }
            else 
                yield return null;
        }
    }

    public virtual void makeStars(int numStars)
    {
        for(int i = 0; i < numStars; i++)
        {
            // All stars spawn at one point, and each gets its index as id.
            GameObject star = (GameObject)Instantiate(Star, new Vector3(0,-4,10), Quaternion.identity);
            star.GetComponent<StarScript>().id = i;
        }
    }

    public virtual void winner()
    {
        gameObject.SetActive(false);
        // Child length*width*height of current comes right after its last cell, and it is hidden
        // as well.
        CurrentObject.transform.GetChild(length*width*height).gameObject.SetActive(false);

        int score = calculateScore();

        // With scoreCheckConst 1 perfectScore is unchanged; a value of 4 would halve it.
        perfectScore = (int)(perfectScore * Mathf.Sqrt(1f/scoreCheckConst));

        int numStars;
        // With perfectScore 100, a score of 90 gives 3 stars, 50 gives 2 and 30 gives 1.
        if((float)score/perfectScore > 0.7f)
            numStars = 3;
        else if((float)score/perfectScore > 0.4f)
            numStars = 2;
        else
            numStars = 1;
        makeStars(numStars);


        Canvas.GetComponent<LevelCanvasScript>().showContinueButton();

        int currentScore = PlayerPrefs.GetInt("score_" + level);
        // A stored 0 means this is the first completion: the next level is unlocked in the "level"
        // key, which PlayerScript reads, and the stars are saved. Later wins keep the best rating.
        // numStars is at least 1, so the stored score is no longer 0 after any win.
        if(currentScore == 0)
        {
            PlayerPrefs.SetInt("level", level + 1);
            PlayerPrefs.SetInt("score_" + level, numStars);
        }
        else
        {
            PlayerPrefs.SetInt("score_" + level, Mathf.RoundToInt(Mathf.Max(currentScore, numStars)));
        }
    }

    public virtual int numMissesOrientation1()
    {
        // j walks target in storage order while current is read in that same order, giving the
        // unturned reading.
        int j = 0;
        int k = 0;
        for(int i = 0; i < height; i++)
        {
            for(int x = 0; x < length; x++)
            {
                for(int y = 0; y < width; y++)
                {
                    if(CurrentObject.GetComponent<CurrentScript>().current[i*length*width + x*width + y] != target[j])
                        k++;
                    j++;
                }
            }
        }
        return k;
    }

    public virtual int numMissesOrientation2()
    {
        int j = 0;
        int k = 0;
        for(int i = 0; i < height; i++)
        {
            // Reads current with row and column swapped and columns descending; for 3 by 3, target
            // cell 0 is compared with current cell 2. checkButtonPressed pairs this reading with
            // -90.
            for(int x = length-1; x >= 0; x--)
            {
                for(int y = 0; y < width; y++)
                {
                    if(CurrentObject.GetComponent<CurrentScript>().current[i*length*width + y*width + x] != target[j])
                        k++;
                    j++;
                }
            }
        }
        return k;
    }

    public virtual int numMissesOrientation3()
    {
        int j = 0;
        int k = 0;
        for(int i = 0; i < height; i++)
        {
            for(int x = 0; x < length; x++)
            {
                // Rows ascending and columns descending, with the swap; for 3 by 3, target cell 0
                // meets current cell 6. This reading is paired with 90.
                for(int y = width-1; y >= 0; y--)
                {
                    if(CurrentObject.GetComponent<CurrentScript>().current[i*length*width + y*width + x] != target[j])
                        k++;
                    j++;
                }
            }
        }
        return k;
    }

    public virtual int numMissesOrientation4()
    {
        int j = 0;
        int k = 0;
        for(int i = 0; i < height; i++)
        {
            // Both loops reversed and no swap, so for 3 by 3 target cell 0 meets current cell 8, a
            // half turn; this reading is paired with 180.
            for(int x = length-1; x >= 0; x--)
            {
                for(int y = width-1; y >= 0; y--)
                {
                    if(CurrentObject.GetComponent<CurrentScript>().current[i*length*width + x*width + y] != target[j])
                        k++;
                    j++;
                }
            }
        }
        return k;
    }
}
