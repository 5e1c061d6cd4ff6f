using UnityEngine;

//This is the controller that contains the current living architecture and handles
//user interface with it (click and drag in and out of the target ingloo).
//
//Much of this script is hardcoded for each level, meaning each object has its position 
//adjusted and changed with each level and gamestate.
public class CurrentScript : MonoBehaviour
{
    public int[] current;//Current level architecture
    public int currentLevel;//Current level number

    //Grid Size unknown until Level Load
    public int height;//Height of Grid
    public int length;//Length of Grid
    public int width;//Width of Grid

    public GameObject Guide;//The guide object prefab
    public GameObject Cube;//The container space marker prefab (for locating blocks in a 3 dimensional space)
    public int rotSpeed = 0;//The rotation speed of the 3d model 

    public float verticalRotation = 325;//Initial vertical rotation of current object world space

    public bool gameover = false;//Game over bool for indication of game over
    private bool firstTouch = true;//firstTouch bool for indication of player has already interacted with the object
    public GameObject targetObject;//contains level information
    public int activeGrid;
    public GameObject GuideObject;//The guide object

    // Use this for initialization
    public virtual void Start()
    {
        // height, length and width must be set before Start runs, because they size the cube
        // lattice.
        GameObject CubeObject=null;
        //Following loop initializes all the cube objects.
        for (int ii=0;ii<height;ii++)
            for(int jj=0;jj<length;jj++)
                for (int kk=0;kk<width;kk++)
                { 
                    // Cubes are centred on x and z using integer division: width 3 gives offsets
                    // -1..1. The x offset (column kk) uses width and the z offset (row jj) uses length.
                    CubeObject = (GameObject)Instantiate(Cube, new Vector3(kk - width / 2,ii, jj-length/2),Quaternion.identity);//Create a cube object.
                    CubeObject.transform.parent = transform;//Have the object's parent be the current object
                    // The number in each name matches the cube's index in current, so cubes can be
                    // found by name.
                    CubeObject.name = "current" + (ii * length * width + jj * width + kk);//Set the name of the cube object
                    // Cubes start hidden and only appear once something activates them.
                    CubeObject.SetActive(false);
                }
        // Heights 1 and 2 get their own positions; any other height, including 0, uses the third
        // one.
        if (height == 1)//In level 1, the 3d model is height 3 
            transform.position = new Vector3(0, 3.17f, 10);
        else if (height == 2)//In level 2, the 3d model is height 4
            transform.position = new Vector3(0, 2.62f, 10);
        else//Otherwise, initialize with height 5
            transform.position = new Vector3(0, 2.25f, 10);
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);//Scale up the 3d model
        // The starting tilt of 325 lies within the 315..360 range that Update clamps vertical
        // rotation to.
        transform.eulerAngles=new Vector3(verticalRotation,0,0);//Tilt the 3d model
        transform.Rotate(new Vector3(0, -45, 0), Space.World);//Turn the 3d model

        // The guide is instantiated after the cubes, so it is the last child. GridScript and
        // BlueprintScript both depend on this.
        GuideObject = 
            (GameObject)Instantiate(Guide,
                                        transform.position,
                                        Quaternion.identity);//Instantiate GuideObject at the current object
        GuideObject.transform.parent = transform;//Set its parent to be this object
        GuideObject.transform.localEulerAngles = new Vector3(0,0,0);//Set its local rotation angles
        // The guide's y uses the same height-4 / id-3 offset scheme as the layer grids, plus 0.02.
        GuideObject.transform.localPosition = new Vector3(-1.7f, height-4+0.02f, .4f-.00001f);//Set its local position
        GuideObject.transform.localScale = new Vector3(.63f, .63f, .63f);//Set its local scale

    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (Input.GetMouseButton(0))//If the mouse or screen is touched
        {
            // The first frame of a press only arms dragging, so the axis jump from the moment of
            // touching does not spin the model.
            if (firstTouch == false)//If the screen has already been touched, interact with the 3D model by analyzing the touch input.
            {
                float horizontal = -(Input.GetAxis("Mouse X"));//Get mouse x coordinates
                float vertical = Input.GetAxis("Mouse Y"); //Get mouse y coordinates

                float screenPosition = Input.mousePosition.y;//Get screen position

                //if the screen position of the mouse is greater than three sevenths of the screen's height,
                //the player is able to rotate and manipulate the 3d model.
                //Otherwise (assuming the current object is not in a check or gameover-state) 
                //the player is rotating his game view with his mouse.
                if (screenPosition > ((Screen.height * 3) / 7) || targetObject.GetComponent<TargetScript>().gameState == "Check" || targetObject.GetComponent<TargetScript>().gameState == "Gameover")
                    {
                    //If the horizontal rotation is greater than the vertical rotation in the mouse input,
                    //Rotate the 3d object around the y-axis.
                    //Otherwise, we want to rotate the 3d object around the x-axis (vertical axis).
                    if (Mathf.Abs(horizontal) >= Mathf.Abs(vertical))
                        transform.Rotate(new Vector3(0, horizontal * (rotSpeed), 0), Space.World);
                    else//Otherwise, we wnt to rotate on the vertical axis
                    {
                        // The clamp keeps verticalRotation within 315..360. Rotating by the gap
                        // rather than the full input keeps the transform in step with the tracked
                        // angle.
                        if (verticalRotation + vertical * rotSpeed >= 360)//If vertical rotation has gone past 360, rotate the difference needed to get to 360.
                        {
                            transform.RotateAround(transform.position, new Vector3(1, 0, 0), 360 - verticalRotation);
                            verticalRotation = 360;
                        }
                        else if (verticalRotation + vertical * rotSpeed <= 315)//If vertical rotation has gone past 315, rotate the difference needed to get to 315.
                        {
                            transform.RotateAround(transform.position, new Vector3(1, 0, 0), 315 - verticalRotation);
                            verticalRotation = 315;
                        }
                        else//Otherwise, we rotate mouse input.
                        {
                            transform.RotateAround(transform.position, new Vector3(1, 0, 0), vertical * rotSpeed);
                            // verticalRotation is tracked separately rather than read back from
                            // the Euler angles. This avoids wrap-around, so it must be changed
                            // whenever the tilt changes.
                            verticalRotation += vertical * rotSpeed;
                        }
                    }
                }
            }
            else
                firstTouch = false;//Otherwise, the user has now touched the screen.
        }
        else if (Input.GetMouseButtonUp(0))//If the user has released or no longer touched the screen, the firstTouch bool goes true.
            firstTouch = true;
    }
}
